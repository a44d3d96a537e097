/*
 * Exposes two inspector flags through static getters that read the first instance to run Awake;
 * later instances are ignored.
 */
using UnityEngine;


public class SoapAmazonGameCircle : MonoBehaviour {

	static SoapAmazonGameCircle instance;
	public bool useAnyGameAchivements = false;
	public bool useAmazonGameCircle = true;
	
	void Awake()
	{
		if(instance == null) instance = this;
	}
	
	public static bool isUsingAmazonCircle()
	{
		return instance.useAmazonGameCircle;
	}
	
	public static bool isUsingAnyGameAchivements()
	{
		return instance.useAnyGameAchivements;
	}
}
