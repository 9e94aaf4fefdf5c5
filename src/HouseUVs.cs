/*
 * Fills mesh arrays one quad at a time: setUV writes four texture coordinates taken from one cell
 * of a 4x4 atlas, and setTri writes six indices forming two triangles over four consecutive
 * vertices. Each method returns the index after the last slot it wrote, so callers can chain calls
 * to fill the arrays in order.
 */
using UnityEngine;

public class HouseUVs : MonoBehaviour 
{
    public enum roofStyle { flat, horz, vert, block, point };
    public enum skin { one, two, three, four };
    public enum type { side, front, window, border, roof };
    public enum subType { border_bottom, border_middle, border_top, 
        generic_bottom, generic_middle, generic_roof };
    public enum direction { back, right, front, left };

    //USed to set the UVs all in one easy and neat function!
    //Requires some very specific values because its hardcoded for our tile atlas
    public static int setUV(int UVIndex, Vector2[] UVs, int inSkin, type inType, bool reverse = false, bool rotate90 = true)
    {
        int tempUVIndex = UVIndex;
        // The skin value picks the atlas column, 0.25 wide, so inSkin 2 spans u from 0.5 to 0.75.
        float UV_u1 = inSkin / 4f;
        float UV_u2 = UV_u1 + 0.25f;
        // The enum value picks the row, so window (2) spans v from 0.5 to 0.75.
        float UV_v1 = (int)inType / 4f;
        float UV_v2 = UV_v1 + 0.25f;

        if (rotate90)
        {
            // When rotate90 is set, roof uses the top eighth of the atlas, v from 0.875 to 1.
            if(inType == type.roof)
            {
                UV_v2 = 1;
                UV_v1 = .875f;
            }

            if(inType == type.border)
            {
                // When rotate90 is set, border keeps only the lower half of its row, v from 0.75
                // to 0.875.
                UV_v2 -= .125f;
            }

            // This corner order turns the cell 90 degrees; the reverse order starts two corners
            // later, turning it a further 180 degrees.
            if (!reverse)
            {
                UVs[tempUVIndex] = new Vector2(UV_u2, UV_v1);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u2, UV_v2);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u1, UV_v2);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u1, UV_v1);
                ++tempUVIndex;
            }
            else
            {
                UVs[tempUVIndex] = new Vector2(UV_u1, UV_v2);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u1, UV_v1);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u2, UV_v1);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u2, UV_v2);
                ++tempUVIndex;
            }
        }
        else
        {
            if (!reverse)
            {
                UVs[tempUVIndex] = new Vector2(UV_u1, UV_v1);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u2, UV_v1);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u2, UV_v2);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u1, UV_v2);
                ++tempUVIndex;
            }
            else
            {
                UVs[tempUVIndex] = new Vector2(UV_u2, UV_v2);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u1, UV_v2);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u1, UV_v1);
                ++tempUVIndex;
                UVs[tempUVIndex] = new Vector2(UV_u2, UV_v1);
                ++tempUVIndex;
            }
        }


            

        // This is UVIndex plus 4; UVs must have four free slots from UVIndex.
        return tempUVIndex;


    }

    public static int setTri(int inVert, int inTri, int[] triPoints, bool invertOrder, direction inDirection = direction.back)
    {
        int tempTri = inTri;

        // Assumes this quad's four vertices sit at inVert to inVert+3 in this corner order.
        int TL = inVert;
        int TR = inVert + 1;
        int BR = inVert + 2;
        int BL = inVert + 3;

        triPoints[tempTri] = TL;
        ++tempTri;
        // invertOrder swaps two corners in each triangle, which flips the winding. With inVert 8,
        // the indices are 8,10,9,8,11,10, or 8,9,10,8,10,11 when inverted.
        triPoints[tempTri] = (!invertOrder) ? BR : TR;
        ++tempTri;
        triPoints[tempTri] = (!invertOrder) ? TR : BR;
        ++tempTri;
        triPoints[tempTri] = TL;
        ++tempTri;
        triPoints[tempTri] = (!invertOrder) ? BL : BR;
        ++tempTri;
        triPoints[tempTri] = (!invertOrder) ? BR : BL;
        ++tempTri;

        // This is inTri plus 6.
        return tempTri;





    }
}
