// Plain stand-in of the Unity engine: textures, sprites, materials, renderers, line renderers, text meshes and canvases.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object {
	}

	public class Sprite : Object {
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		// The renderer this material is the own copy of, if any.
		internal Renderer owner;

		public Material () {
		}

		public Material (Material source) {
			name = source.name + " (Instance)";
			colors = new Dictionary<string, Color>(source.colors);
		}

		public void SetColor (string propertyName, Color color) {
			colors[propertyName] = color;
		}
	}

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public Material sharedMaterial;

		// Reading gives the renderer its own copy of its material the first time, as Unity does.
		public Material material {
			get {
				if (sharedMaterial == null || sharedMaterial.owner != this) {
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					sharedMaterial.owner = this;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		// A new array each time: writing into it changes nothing; setting it sets the one material.
		public Material[] materials {
			get { return new Material[] { material }; }
			set { material = value[0]; }
		}
	}

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[2];

		public void SetVertexCount (int count) {
			Array.Resize(ref positions, count);
		}

		public void SetPosition (int index, Vector3 position) {
			positions[index] = position;
		}

		public Vector3 GetPosition (int index) {
			return positions[index];
		}
	}

	public class TextMesh : Component {
		public string text { get; set; } = "";
	}

	public class Canvas : Behaviour {
	}
}
