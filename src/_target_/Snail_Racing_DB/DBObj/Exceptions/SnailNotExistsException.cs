namespace AssemblyCSharp.DBObj{using System;public class SnailNotExistsException:Exception{public SnailNotExistsException(){}public SnailNotExistsException(string msg):base(msg){}}}
