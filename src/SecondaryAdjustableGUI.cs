/*
 * Shifts an object sideways on start to match the screen aspect ratio, then removes this component
 * so it runs only once.
 */
using System;
using UnityEngine;

[Serializable]
public class SecondaryAdjustableGUI : MonoBehaviour
{
	public bool adjustLeft;

	public bool adjustRight;

	public float cameraSize;

	private float iPhoneSize;

	private float thisFloat;

	private float newSize;

	private Transform myTransform;

	public SecondaryAdjustableGUI()
	{
		this.cameraSize = 2.5f;
		this.iPhoneSize = 1.5f;
	}

	public virtual void Start()
	{
		this.myTransform = this.transform;
		// The reference width is cameraSize at a 1.5 aspect ratio. For example, with cameraSize
		// 2.5 at 1136x640, the width is 2.5 × 1.775 = 4.4375 against 3.75, so the object moves
		// 0.6875.
		this.iPhoneSize = this.cameraSize * 1.5f;
		this.newSize = Screen.width;
		this.newSize = this.cameraSize * (this.newSize / Screen.height);
		if (this.adjustLeft)
		{
			this.thisFloat = this.newSize - this.iPhoneSize;
			Vector3 position = this.myTransform.position;
			position.x -= this.thisFloat;
			this.myTransform.position = position;
		}
		else
		{
			this.thisFloat = this.newSize - this.iPhoneSize;
			Vector3 position = this.myTransform.position;
			position.x += this.thisFloat;
			this.myTransform.position = position;
		}
		UnityEngine.Object.Destroy(this);
	}

	public virtual void Main()
	{
	}
}
