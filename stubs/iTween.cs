// Stand-in for iTween, the tweening library: motion is presentation, so MoveTo puts the object at
// the end of its move at once and ValueTo sends its "onupdate" message with the end value.
using System.Collections;
using UnityEngine;

public static class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void Init(GameObject target) { }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3[] path = args["path"] as Vector3[];
		if (path != null && path.Length > 0)
			target.transform.position = path[path.Length - 1];
		else if (args["position"] is Vector3)
			target.transform.position = (Vector3)args["position"];
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		string onupdate = args["onupdate"] as string;
		if (onupdate != null)
			target.SendMessage(onupdate, args["to"], SendMessageOptions.DontRequireReceiver);
	}
}
