// Stand-in for Unity's input and picking: Input.touches (fed by the host through Engine.Touch), an
// orthographic Camera (Camera.main is the enabled camera tagged MainCamera), Ray, RaycastHit and
// Physics.RaycastAll against the active BoxColliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.touches; } }
	}

	// Looks down the z axis; the view is orthographicSize high on each side of the centre.
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (Camera camera in Engine.cameras)
					if (camera && camera.enabled && camera.gameObject.activeInHierarchy && camera.tag == "MainCamera")
						return camera;
				return null;
			}
		}

		float UnitsPerPixel { get { return orthographicSize / (Screen.height / 2f); } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * UnitsPerPixel, centre.y + (position.y - Screen.height / 2f) * UnitsPerPixel, centre.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3((position.x - centre.x) / UnitsPerPixel + Screen.width / 2f, (position.y - centre.y) / UnitsPerPixel + Screen.height / 2f, position.z - centre.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)));
		}
	}

	public struct Ray
	{
		internal Vector3 origin;

		internal Ray(Vector3 origin) { this.origin = origin; }
	}

	public struct RaycastHit
	{
		public float distance { get; internal set; }
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		// A ray down the z axis hits each enabled box of an active object that it passes through,
		// at the box's near face.
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (BoxCollider box in Engine.colliders)
			{
				if (!box || !box.enabled || !box.gameObject.activeInHierarchy)
					continue;
				Vector3 scale = box.transform.lossyScale;
				Vector3 centre = box.transform.position + new Vector3(box.center.x * scale.x, box.center.y * scale.y, box.center.z * scale.z);
				Vector3 half = new Vector3(Mathf.Abs(box.size.x * scale.x) / 2, Mathf.Abs(box.size.y * scale.y) / 2, Mathf.Abs(box.size.z * scale.z) / 2);
				float near = centre.z - half.z - ray.origin.z;
				if (Mathf.Abs(ray.origin.x - centre.x) > half.x || Mathf.Abs(ray.origin.y - centre.y) > half.y || centre.z + half.z < ray.origin.z || near > distance)
					continue;
				RaycastHit hit = new RaycastHit();
				hit.distance = near < 0 ? 0 : near;
				hit.transform = box.transform;
				hits.Add(hit);
			}
			return hits.ToArray();
		}
	}
}
