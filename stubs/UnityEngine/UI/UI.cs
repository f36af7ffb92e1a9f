// Stand-in for the Unity engine's UI components: each prints a screen line when what it shows changes.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string value = "";

		public string text
		{
			get => value;
			set
			{
				if (this.value != value)
					Host.Say ("[text] " + name + " " + value);
				this.value = value;
			}
		}
	}

	public class RawImage : Behaviour
	{
		Texture shown;

		internal override string Kind => "image";

		public Texture texture
		{
			get => shown;
			set
			{
				if (shown != value)
					Host.Say ("[image] " + name + " texture " + value?.name);
				shown = value;
			}
		}

		public RectTransform rectTransform => GetComponent<RectTransform> ();
	}

	public class Scrollbar : Behaviour
	{
		float value;

		// Kept in 0..1.
		public float size
		{
			get => value;
			set
			{
				float v = Mathf.Clamp (value, 0, 1);
				if (this.value != v)
					Host.Say ("[bar] " + name + " " + Vector2.F (v));
				this.value = v;
			}
		}
	}
}
