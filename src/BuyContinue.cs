using UnityEngine;

[System.Serializable]
public class BuyContinue : MonoBehaviour
{
	
	public virtual void  onClick (){
	
	#if UNITY_ANDROID
		PayAndroid.Instance.DoPay("10" ,"复活礼包","BuyYes","callback",true,1,"12345");
	#endif
	
	}

	public virtual void Main(){}
}
