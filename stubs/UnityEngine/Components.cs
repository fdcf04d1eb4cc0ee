// Stand-in for Unity's camera, physics, line and audio types: an orthographic camera (one world unit a
// pixel on the 640x960 screen), raycasts straight into the screen against box colliders, a line renderer
// that keeps what is set, and audio clips that are only names.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = Screen.height / 2;

		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera");

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the nearest active box collider whose x/y rectangle holds the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit
			{
				collider = Object.FindObjectsOfType<BoxCollider>()
					.Where(box => Math.Abs(ray.origin.x - box.transform.position.x - box.center.x) <= box.size.x / 2
						&& Math.Abs(ray.origin.y - box.transform.position.y - box.center.y) <= box.size.y / 2)
					.OrderBy(box => box.transform.position.z + box.center.z)
					.FirstOrDefault()
			};
			return hit.collider != null;
		}
	}

	public class LineRenderer : Component
	{
		private Vector3[] positions = new Vector3[2];
		private Color startColor, endColor;

		public void SetVertexCount(int count)
		{
			positions = new Vector3[count];
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}
}
