// Stand-in for NGUI's UITexture: keeps its texture and shader; pixel-perfect takes the texture's size.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Shader shader;

    public override void MakePixelPerfect()
    {
        if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height);
    }
}
