/*
 * Keeps a ring of the enabled Y angles, and its head is the arrow's current facing. Turns advance
 * the ring, SetRot applies the head, and while rotateBool is set Update may spin the ring at
 * random.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowRotation : MonoBehaviour
{

	public bool activo0 = true;
	public bool activo90 = true;
	public bool activo180 = true;
	public bool activo270 = true;

	public bool initRand = true;

	/// <summary>
	/// Holds the enabled angles in the order 0, 90, 180, 270; the first node is the angle being
	/// applied.
	/// </summary>
	LinkedList<int> angles;

	public bool rotateBool;

	public float checkRotTime;
	public float rate;

	void Start ()
	{
		angles = new LinkedList<int> ();

		if (activo0)
					angles.AddLast (0);
		if (activo90)
					angles.AddLast (90);
		if (activo180)
					angles.AddLast (180);
		if (activo270)
					angles.AddLast (270);


		// Spreads each arrow's check interval; for example, 10 becomes a value from 7.5 to 12.5
		// seconds.
		checkRotTime=Random.Range(checkRotTime-2.5f,checkRotTime+2.5f);

		if (initRand)
					RandomRot ();
		else
					CustomRot ();
	}

	void Update ()
	{
		if (rotateBool) {
			rate += Time.deltaTime;
			// Every checkRotTime seconds of accumulated time there is a one-in-two chance of a
			// random turn.
			if (rate >= checkRotTime) {
				rate = 0.0f;
				if (Random.value <= 0.5f)
					RandomRot ();
			}
		}
	}

	public void ClockWiseRot ()
	{
		ClockRot (1);
	}

	public void AntiClockWiseRot ()
	{
		ClockRot (-1);
	}

	/// <summary>
	/// An i of 1 moves the head to the back, so [0,90,180,270] becomes [90,180,270,0] and the arrow
	/// faces 90; -1 does the reverse. Resetting rate postpones the next random check.
	/// </summary>
	void ClockRot(int i){
		LinkedListNode<int> aux;
		if(i==1){
			aux=angles.First;
			angles.RemoveFirst();
			angles.AddLast(aux);
		}
		else if (i==-1){
			aux=angles.Last;
			angles.RemoveLast();
			angles.AddFirst(aux);
		}
		
		rate=0.0f;
		SetRot();
	}

	void RandomRot(){
		// The int overload excludes its maximum, so the arrow turns 0 to Count-1 steps, which
		// reaches each orientation, including staying put.
		int randomCount = Random.Range(0, angles.Count);
		for(int i=1; i<=randomCount; i++){
			LinkedListNode<int> aux=angles.First;
			angles.RemoveFirst();
			angles.AddLast(aux);
		}

		SetRot();
	}

	void CustomRot(){

		// Stops when the head matches the placed y angle, rounded to a whole degree. With no match,
		// Count rotations bring the list back to its starting order.
		for (int i=1; i<=angles.Count; i++) {
			LinkedListNode<int> aux=angles.First;
			if(aux.Value==Mathf.RoundToInt(transform.eulerAngles.y)%360){
				break;
			}
			angles.RemoveFirst();
			angles.AddLast(aux);
		}
		SetRot ();
	}

	void SetRot(){
		transform.eulerAngles = new Vector3 (0f, angles.First.Value, 0f);
	}

	/// <summary>
	/// Returns the same head value that SetRot last wrote to the transform.
	/// </summary>
	public int RotAngle(){
		return angles.First.Value;
	}

}
