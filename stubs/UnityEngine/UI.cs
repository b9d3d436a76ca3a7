// Stand-in for Unity's UI (UnityEngine.UI): images, text, buttons and the vertex effect base, with
// the members the game's scripts call. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic { }

	public class RawImage : Graphic { }

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> calls = new List<Action>();
			public void AddListener(Action call) { calls.Add(call); }
			public void Invoke() { foreach (Action call in calls.ToArray()) call(); }
		}
	}

	public abstract class BaseVertexEffect : MonoBehaviour
	{
		public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
		public abstract void ModifyVertices(List<UIVertex> verts);
	}
}
