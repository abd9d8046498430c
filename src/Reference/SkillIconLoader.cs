/*
 * Gives the texture coordinates of each skill's icon inside a 2048-pixel square atlas. The static
 * constructor stores one pixel rectangle per skill code as x, y, width and height, with y counted
 * down from the top edge. getSkillMaterial turns that rectangle into four normalized corners,
 * flipping y because texture V grows upward.
 */
using UnityEngine;

namespace AssemblyCSharp.Reference
{
    public class SkillIconLoader
    {
        /// <summary>
        /// A non-generic Hashtable with boxed int keys and float[4] values. Code 90 has no entry.
        /// </summary>
        private static System.Collections.Hashtable dictionary;
        private static float AtlasSize;

        static SkillIconLoader()
        {
            dictionary = new System.Collections.Hashtable();
            AtlasSize = 2048f;
            dictionary.Add(10, new float[] { 264f, 255f, 248f, 248f });
            dictionary.Add(11, new float[] { 258f, 509f, 248f, 248f });
            dictionary.Add(12, new float[] { 521f, 0f, 248f, 248f });

            dictionary.Add(13, new float[] { 262f, 0f, 248f, 248f });
            dictionary.Add(20, new float[] { 775f, 0f, 248f, 248f });

            dictionary.Add(21, new float[] { 5f, 509f, 248f, 248f });
            dictionary.Add(22, new float[] { 258f, 762f, 248f, 248f });
            dictionary.Add(23, new float[] { 4f, 762f, 248f, 248f });
            dictionary.Add(24, new float[] { 512f, 508f, 248f, 248f });
            dictionary.Add(25, new float[] { 766f, 254f, 248f, 248f });
            dictionary.Add(26, new float[] { 5f, 0f, 248f, 248f });
            dictionary.Add(27, new float[] { 516f, 254f, 248f, 248f });
            dictionary.Add(28, new float[] { 1279f, 0f, 248f, 248f });
            dictionary.Add(29, new float[] { 765f, 508f, 248f, 248f });
            dictionary.Add(30, new float[] { 1534f, 0f, 248f, 248f });
            dictionary.Add(31, new float[] { 1025f, 252f, 248f, 248f });
            dictionary.Add(32, new float[] { 766f, 762f, 248f, 248f });
            dictionary.Add(33, new float[] { 513f, 762f, 248f, 248f });
            dictionary.Add(34, new float[] { 1280f, 252f, 248f, 248f });
            dictionary.Add(35, new float[] { 1790f, 252f, 248f, 248f });
            dictionary.Add(36, new float[] { 1535f, 252f, 248f, 248f });
            dictionary.Add(37, new float[] { 1789f, 0f, 248f, 248f });
            dictionary.Add(38, new float[] { 1027f, 507f, 248f, 248f });
            dictionary.Add(39, new float[] { 1535f, 507f, 248f, 248f });
            dictionary.Add(40, new float[] { 1282f, 507f, 248f, 248f });

            dictionary.Add(70, new float[] { 4f, 255f, 248f, 248f });
        }

        public static Vector2[] getSkillMaterial(int skillCode)
        {
            // Unknown codes return null, so callers must check the result before using the
            // corners.
            if (dictionary.ContainsKey(skillCode))
            {
                Vector2[] result = new Vector2[4];
                float[] data = dictionary[skillCode] as float[];
                // Corners are bottom-left, top-right, bottom-right, top-left. For code 10 (264,
                // 255, 248, 248), u runs from 264/2048 = 0.129 to 512/2048 = 0.25, and v from 1 -
                // 503/2048 = 0.754 to 1 - 255/2048 = 0.875.
                result[0] = new Vector2(data[0] / AtlasSize, 1f - ((data[1] + data[3]) / AtlasSize));
                result[1] = new Vector2((data[0] + data[2]) / AtlasSize, 1f - (data[1] / AtlasSize));
                result[2] = new Vector2((data[0] + data[2]) / AtlasSize, 1f - ((data[1] + data[3]) / AtlasSize));
                result[3] = new Vector2(data[0] / AtlasSize, 1f - (data[1] / AtlasSize));
                return result;
            }
            return null;
        }
    }
}
