// Stand-in for the iTween animation plug-in: MoveTo moves an object towards a position a step each
// frame, at a speed (units/s) or over a time (s), ends exactly there and then sends oncomplete to
// oncompletetarget. Easing is not reproduced.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutBack,
	}

	private Vector3 target;
	private float speed;
	private GameObject completeTarget;
	private string complete;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.target = (Vector3)args["position"];
		tween.speed = args.ContainsKey("speed") ? (float)args["speed"] : Vector3.Distance(target.transform.position, tween.target) / (float)args["time"];
		tween.completeTarget = (GameObject)args["oncompletetarget"];
		tween.complete = (string)args["oncomplete"];
	}

	void Update()
	{
		float distance = Vector3.Distance(transform.position, target);
		float step = speed * Time.deltaTime;
		if (step < distance)
		{
			transform.position = transform.position + (target - transform.position) * (step / distance);
			return;
		}
		transform.position = target;
		Destroy(this);
		if (completeTarget != null)
		{
			completeTarget.SendMessage(complete);
		}
	}
}
