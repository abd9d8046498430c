// the files that import only AssemblyCSharp name its types as UVUtils.AtlasImagePosition and UVUtils.UVMapper
global using UVUtils = AssemblyCSharp.UVUtils;
