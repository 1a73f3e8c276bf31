/*
 * Moves a creature in hops while the cursor is locked. On the ground it waits a random 5 to 10
 * seconds, then plays Walk and launches up and along its local negative x, and while no animation
 * plays it turns toward a pending toRotate angle. In the air its vertical speed drops by 6 units
 * per second, and each frame has about a 1.5 percent chance of picking a new random turn.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Bunny : MonoBehaviour {
CharacterController controller;
Vector3 moveDirection = Vector3.zero;
float WaitTime;
float jumptime;
public float toRotate;
// Use this for initialization
void Awake () {
	jumptime=Random.Range(5f,10f);
	controller = GetComponent<CharacterController>();
}

// Update is called once per frame
void Update () {
	if(Screen.lockCursor)
	{
	animation["Walk"].speed=1;
	if (controller.isGrounded)
	{
		moveDirection.x=0;
		moveDirection.z=0;
		if(WaitTime>=jumptime)
		{
			animation.Play("Walk");
			jumptime=(Random.Range(5f,10f+Time.deltaTime));
				moveDirection.y = 3f;
				moveDirection.x=-5f;
				moveDirection = transform.TransformDirection(moveDirection);	
				WaitTime=0;
		}
		else WaitTime+=Time.deltaTime;
		if(!animation.isPlaying)
			{
			float rotation=100f*Time.deltaTime;
			// Turns at 100 degrees per second and zeroes toRotate once the remainder is within
			// about a degree.
			if(toRotate-rotation>=1)
				{
					transform.Rotate(new Vector3(0,rotation,0));
					toRotate-=rotation;
				}
			else if(toRotate+rotation<=-1)
				{
					transform.Rotate(new Vector3(0,-rotation,0));
					toRotate+=rotation;
				}
			else
				toRotate=0;
		}
	}
	else moveDirection.y -= 6f*Time.deltaTime;
	if((Random.Range(0f,1f+Time.deltaTime))<0.015f)
		{
			toRotate=Random.Range(-(12/Time.deltaTime),10/Time.deltaTime)*Random.Range(-(10/Time.deltaTime),12/Time.deltaTime)/(2+Time.deltaTime);
			// Folds large turns toward -180 to 180, e.g. 300 becomes 300 - 2*180 = -60.
			if(toRotate>180)
				toRotate-=Mathf.Round(toRotate/180)*180;
			if(toRotate<-180)
				toRotate+=Mathf.Round(-toRotate/180)*180;
		}
	controller.Move(moveDirection*Time.deltaTime);
	}
	else if(animation.isPlaying)
		animation["Walk"].speed=0;
}
}
