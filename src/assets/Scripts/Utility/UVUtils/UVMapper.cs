/*
 * Rewrites a mesh's UV coordinates so that its current UV layout covers one rectangle of a texture
 * atlas. The atlas size comes from the renderer's main texture when one with a positive size
 * exists, and otherwise from UVUtility's default constants. UVUtility then turns the pixel
 * rectangle into a normalized origin and size.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp.UVUtils
{
    [Serializable]
    public class UVMapper
    {
        // the mesh's UVs keep their layout, scaled from their present extent onto the picture, so it can map again
        public void RecalculateUVs(AtlasImagePosition image, Mesh mesh, GameObject gameObject)
        {
            int atlasWidth = UVUtility.DEFAULT_ATLAS_WIDTH;
            int atlasHeight = UVUtility.DEFAULT_ATLAS_HEIGHT;
            Renderer renderer = gameObject.renderer;
            if (renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.mainTexture != null
                && renderer.sharedMaterial.mainTexture.width > 0 && renderer.sharedMaterial.mainTexture.height > 0)
            {
                atlasWidth = renderer.sharedMaterial.mainTexture.width;
                atlasHeight = renderer.sharedMaterial.mainTexture.height;
            }

            // Image coordinates are rounded to whole pixels before conversion.
            UVUtility picture = new UVUtility().setPixelsInWindowCoordinate(
                Mathf.RoundToInt(image.XPos), Mathf.RoundToInt(image.YPos),
                Mathf.RoundToInt(image.Width), Mathf.RoundToInt(image.Height), atlasWidth, atlasHeight);

            Vector2[] uvs = mesh.uv;
            // A mesh without UVs is left untouched.
            if (uvs == null || uvs.Length == 0)
            {
                return;
            }

            // The bounding box of the existing UVs is found first, so that each UV can then be
            // expressed as a 0 to 1 fraction of it.
            Vector2 min = uvs[0];
            Vector2 max = uvs[0];
            foreach (Vector2 uv in uvs)
            {
                min = new Vector2(Math.Min(min.x, uv.x), Math.Min(min.y, uv.y));
                max = new Vector2(Math.Max(max.x, uv.x), Math.Max(max.y, uv.y));
            }

            Vector2[] mapped = new Vector2[uvs.Length];
            for (int i = 0; i < uvs.Length; i++)
            {
                // Example: UVs spanning 0.2 to 0.6 on x map 0.4 to u = 0.5, halfway across the
                // picture. A zero-width span maps every UV to the picture's origin on that axis
                // instead of dividing by zero.
                float u = max.x > min.x ? (uvs[i].x - min.x) / (max.x - min.x) : 0f;
                float v = max.y > min.y ? (uvs[i].y - min.y) / (max.y - min.y) : 0f;
                mapped[i] = new Vector2(picture.NormalizedUV.x + u * picture.NormalizedSize.x,
                    picture.NormalizedUV.y + v * picture.NormalizedSize.y);
            }
            // Assigning a new array is what updates the mesh, because mesh.uv hands back a copy.
            mesh.uv = mapped;
        }
    }
}
