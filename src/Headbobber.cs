using UnityEngine;

[System.Serializable]
public class Headbobber : MonoBehaviour
{
	public float bobbingSpeed = 10f;
	public float bobbingAmount = 0.05f;
	private float midpoint;
	private float timer;

	public void Start()
	{
		midpoint = transform.localPosition.y;
	}

	// While enabled, the object's local height swings around where it started.
	public void Update()
	{
		timer += Time.deltaTime * bobbingSpeed;
		Vector3 pos = transform.localPosition;
		pos.y = midpoint + Mathf.Sin(timer) * bobbingAmount;
		transform.localPosition = pos;
	}
}
