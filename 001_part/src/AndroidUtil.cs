using UnityEngine;

/// <summary>
/// Common operations in android
/// </summary>
public static class AndroidUtil
{

    

	// This will get the current android activity
    static AndroidJavaObject activity;
    static AndroidJavaObject analyticsManager;
    public static AndroidJavaObject Activity {
		get{
			// Looked up once and cached. Later reads reuse it until the setter clears it.
			if(activity == null) activity = GetActivity();			
			return activity;
		} 
		
        // The assigned value is ignored. Any assignment only forces a fresh lookup on the next
        // read.
        set {
            activity = null;
        }
	}
	
    

	private static AndroidJavaObject GetActivity(){
		using(AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			return cls.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
    

}
