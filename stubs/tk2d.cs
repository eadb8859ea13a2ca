// Stand-in for 2D Toolkit's sprite and text mesh (tk2dSprite, tk2dTextMesh), a renderer:
// each keeps what it is given and draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}
