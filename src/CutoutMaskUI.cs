/*
 * An Image drawn with a one-time copy of its material whose stencil test is NotEqual, so under a
 * UI Mask it renders only outside the mask shape.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutoutMaskUI : Image
{
    Material CutoutMaterialForRendering;

    public override Material materialForRendering
    {
        get
        {
            if (CutoutMaterialForRendering == null)
            {
                CutoutMaterialForRendering = new Material(base.materialForRendering);
                CutoutMaterialForRendering.SetInt("_StencilComp", (int)UnityEngine.Rendering.CompareFunction.NotEqual);
            }
            return CutoutMaterialForRendering;
        }
    }
}
