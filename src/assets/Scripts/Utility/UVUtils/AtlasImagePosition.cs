using System;

namespace AssemblyCSharp.UVUtils
{
    // in pixels from the atlas's top-left corner, as an image editor shows it
    [Serializable]
    public class AtlasImagePosition
    {
        public float XPos;
        public float YPos;
        public float Width;
        public float Height;
    }
}
