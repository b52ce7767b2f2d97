// Stand-in for 2D Toolkit (tk2d): sprites over a sprite collection, text meshes and UI buttons.
// A collection is the list of sprite names that the scene gives; a name's index is its sprite id.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public string[] collection = new string[0];
	public int spriteId;
	public Color color = Color.white;

	// A name missing from the collection changes nothing.
	public void SetSprite(string spriteName)
	{
		int id = Array.IndexOf(collection, spriteName);
		if (id < 0) {
			Debug.LogError("tk2d: no sprite named " + spriteName + " in the collection of " + name);
			return;
		}
		spriteId = id;
	}

	public void SetSprite(int newSpriteId)
	{
		if (newSpriteId < 0 || newSpriteId >= collection.Length) {
			Debug.LogError("tk2d: no sprite " + newSpriteId + " in the collection of " + name);
			return;
		}
		spriteId = newSpriteId;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	/// <summary>
	/// Host-only: the player clicked the button.
	/// </summary>
	public void Click()
	{
		if (OnClick != null) {
			OnClick();
		}
		if (OnClickUIItem != null) {
			OnClickUIItem(this);
		}
	}
}
