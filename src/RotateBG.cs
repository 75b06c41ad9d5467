using UnityEngine;

/// <summary>
/// Turns the background; faster during the fury mode.
/// </summary>
public class RotateBG : MonoBehaviour {

	public float speed = 5f;
	public float speedMore = 30f;
	private bool isRotateMore;

	void Update () {
		transform.Rotate(0, 0, (isRotateMore ? speedMore : speed) * Time.deltaTime);
	}

	public void RotateMore(){
		isRotateMore = true;
	}

	public void StopRotateMore(){
		isRotateMore = false;
	}
}
