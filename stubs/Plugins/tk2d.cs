// Stand-in for the 2D Toolkit plug-in (tk2d): text meshes, sprites and UI items without drawing.
// tk2dUIManager turns a press on an item into OnDown and a release over that same item into OnClick;
// tk2dUIAudioManager prints the name of the clip it plays, in place of the speaker.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public int maxChars;

	// What the last Commit laid out.
	public string shownText { get; private set; } = string.Empty;

	public void Commit()
	{
		shownText = text.Length > maxChars ? text.Substring(0, maxChars) : text;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnDown;
	public event System.Action OnClick;

	internal void Down()
	{
		OnDown?.Invoke();
	}

	internal void Click()
	{
		OnClick?.Invoke();
	}
}

public class tk2dUIManager : MonoBehaviour
{
	private tk2dUIItem pressed;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = ItemAtPointer();
			pressed?.Down();
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (pressed != null && ItemAtPointer() == pressed)
			{
				pressed.Click();
			}
			pressed = null;
		}
	}

	private static tk2dUIItem ItemAtPointer()
	{
		RaycastHit hit;
		return Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.GetComponent<tk2dUIItem>() : null;
	}
}

public class tk2dUIAudioManager
{
	public static readonly tk2dUIAudioManager Instance = new tk2dUIAudioManager();

	public void Play(AudioClip clip)
	{
		Debug.Log("Sound: " + clip.name);
	}
}
