/*
 * Moves the object upward at Speed per second while it sways sideways on a sine wave, and spins
 * each child at its own random rate. Lunch resets the sway clock, places the object at a random x
 * and y -6, then activates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BubbleCamera : MonoBehaviour
{

	public float Speed;
	float baseX;
	float timeCnt;
	/// <summary>
	/// Holds one rate per child in child order, and Update reads it by child index.
	/// </summary>
	List<float> rotSpeedArr = new List<float>();

    void Awake()
    {
    	for(int i=0; i<gameObject.transform.childCount; ++i)
    	{
    		// Integer Range excludes the maximum, so rates run from 15 to 34 degrees per second.
    		float rot = UnityEngine.Random.Range(15, 35);
    		if(UnityEngine.Random.Range(1,100)%2 == 0)
    		{
    			rot *= -1;
    		}
    		rotSpeedArr.Add(rot);
    	}
    	
    }

    // Update is called once per frame
    void Update()
    {
    	timeCnt += Time.deltaTime;

    	Vector3 newPos = gameObject.transform.localPosition;
    	newPos.y += Time.deltaTime*Speed;

    	// X swings one unit either side of baseX, with a period of 2π seconds.
    	newPos.x = baseX + (Mathf.Sin(timeCnt))*1;

    	gameObject.transform.localPosition = newPos;


    	for(int i=0; i<gameObject.transform.childCount; ++i)
    	{
    	 	gameObject.transform.GetChild(i).Rotate(new Vector3(0,0,Time.deltaTime*rotSpeedArr[i]));
    	}

    }

    public void Lunch()
    {
    	timeCnt = 0;
    	// An integer from -60 to 69, divided by 10, gives x from -6.0 to 6.9 in steps of 0.1.
    	float valX = UnityEngine.Random.Range(-60,70)/10f;
    	float valY = -6.0f;

    	gameObject.transform.localPosition = new Vector3(valX, valY, gameObject.transform.localPosition.z);

    	baseX = gameObject.transform.localPosition.x;
    	
    	gameObject.SetActive(true);
    }


}
