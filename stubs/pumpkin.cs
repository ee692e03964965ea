// Stand-in for the uniSWF Flash player (pumpkin.display, pumpkin.events), which can't be had here:
// only the members that the game calls and the start needs; nothing is drawn. The art is missing:
// a clip asked for a child that it lacks gives a blank clip of that name (placeholder art).
using System;
using System.Collections.Generic;
using System.Linq;
using pumpkin.display;
using pumpkin.events;

namespace pumpkin.events
{
    public class CEvent
    {
        public string type;
        public CEvent(string type) { this.type = type; }
    }

    public class MouseEvent : CEvent
    {
        public const string MOUSE_UP = "mouseUp";
        public MouseEvent(string type) : base(type) { }
    }
}

namespace pumpkin.display
{
    public class Stage : MovieClip
    {
        public Stage() : base("stage") { }
    }

    public class MovieClip
    {
        public string name;
        public float x, y;
        public bool visible = true, mouseEnabled = true;
        readonly List<MovieClip> children = new();
        readonly List<(string type, Action<CEvent> listener)> listeners = new();

        // A symbol path such as "Art/Policy.swf:All" names the clip by its part behind the colon.
        public MovieClip(string symbol) { name = symbol.Split(':').Last(); }
        public void addChild(MovieClip child) => children.Add(child);

        public MovieClip getChildByName(string name)
        {
            var child = children.FirstOrDefault(c => c.name == name);
            if (child == null)
                addChild(child = new MovieClip(name));
            return child;
        }

        public void addEventListener(string type, Action<CEvent> listener) => listeners.Add((type, listener));

        // Sends the event to the listeners of its type.
        public void dispatchEvent(CEvent e)
        {
            foreach (var (type, listener) in listeners.ToList())
                if (type == e.type)
                    listener(e);
        }
    }
}

public class MovieClipOverlayCameraBehaviour : UnityEngine.MonoBehaviour
{
    public static MovieClipOverlayCameraBehaviour instance;
    public Stage stage = new();
    public MovieClipOverlayCameraBehaviour() { instance = this; }
}
