// Stand-in for Unity's UI (UnityEngine.UI): the texts, images and buttons' sprites that the game reads and sets.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public struct SpriteState
	{
		public Sprite pressedSprite, disabledSprite;
	}

	public class Button : Component
	{
		public SpriteState spriteState;
	}
}
