// Stand-in for Unity's UI: nothing is drawn; each change prints the object's name and new value.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		private string value;

		public string text
		{
			get { return value; }
			set { this.value = value; Console.WriteLine("{0}: {1}", gameObject.name, value); }
		}
	}

	public class Image : Component
	{
		private Sprite value;

		public Sprite sprite
		{
			get { return value; }
			set { this.value = value; Console.WriteLine("{0}: {1}", gameObject.name, value == null ? "none" : value.name); }
		}
	}
}
