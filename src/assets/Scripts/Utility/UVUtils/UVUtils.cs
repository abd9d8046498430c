// UVUtils is the namespace AssemblyCSharp.UVUtils (AtlasImagePosition, UVMapper): five files import it with a using
// directive, and the files that import only AssemblyCSharp name its types as UVUtils.AtlasImagePosition and
// UVUtils.UVMapper; this alias lets both forms resolve.
global using UVUtils = AssemblyCSharp.UVUtils;
