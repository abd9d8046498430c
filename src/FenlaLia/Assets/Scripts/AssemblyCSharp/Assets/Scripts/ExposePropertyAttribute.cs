/*
 * A marker attribute with no data, which AttributeUsage permits only on properties.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : System.Attribute
{
	public ExposePropertyAttribute ()
	{
	}

}
