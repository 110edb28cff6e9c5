// Stand-in for NGUI's UISprite: keeps its sprite name and flip.
public class UISprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public string spriteName;
    public Flip flip;
}
