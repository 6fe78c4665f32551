// Stand-in for the 2D Toolkit (tk2d): nothing is drawn; a text mesh holds its text, a sliced sprite its
// sprite name, and a UI item raises OnClickUIItem when the player clicks it.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public string spriteName;
    public void SetSprite(string spriteName) { this.spriteName = spriteName; }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action<tk2dUIItem> OnClickUIItem;

    public void Click()
    {
        if (OnClickUIItem != null) OnClickUIItem(this);
    }
}
