/*
 * Each frame, sets this object's local y to a*(root world y − yCenterPos) + b, keeping x and z
 * unchanged.
 */
using UnityEngine;

public class LevelContainerMoveController : MonoBehaviour 
{
	public Transform rootTransform;
	private Transform mTrans;
	public float yCenterPos;
	public float a;
	public float b;
	
	void Start()
	{
		mTrans = transform;
	}
	
	void Update()
	{
		float newPos = rootTransform.position.y - yCenterPos;
		Vector3 newLocalPos = mTrans.localPosition;
		// Example: root y 10, yCenterPos 4, a 0.5 and b 1 give local y 4.
		newLocalPos.y = (a*newPos) + b;
		mTrans.localPosition = newLocalPos;
	}

}
