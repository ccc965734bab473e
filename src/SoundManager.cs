using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public enum SoundType
	{
		Sound_waterSplash
		
	}

	public AudioClip waterSplash;
	[HideInInspector]
	public SoundType  sountType;
	AudioClip getClip(SoundType type)
	{
		AudioClip clip = null;

		
		switch(type)
		{

		case SoundType.Sound_waterSplash:
			clip = waterSplash;
			break;


		}
		return clip;
	}
	
	public GameObject playPointSound(SoundType type, Vector3 pos)
	{
		
		AudioClip clip = getClip(type);
		
		var go = new GameObject("audioclip"); // Create the GameObject
		go.transform.position=pos;
		AudioSource source = go.AddComponent<AudioSource>(); // Add the AudioSource
		source.clip = clip; // Set the AudioClip
		source.Play (); //For static audioSource
		Destroy(go,clip.length);
		return go ;
	}
	public GameObject playPointSound(SoundType type, Vector2 pos)
	{
		
		AudioClip clip = getClip(type);
		
		var go = new GameObject("audioclip"); // Create the GameObject
		go.transform.position=pos;
		AudioSource source = go.AddComponent<AudioSource>(); // Add the AudioSource
		source.clip = clip; // Set the AudioClip
		source.Play (); //For static audioSource
		Destroy(go,clip.length);
		return go ;
	}
	static SoundManager _instance;
	public static SoundManager instance   
	
	{
		get  
		{
			if(_instance == null){
				
				_instance = FindObjectOfType<SoundManager>() ; 
				
				return _instance;
				
			}
			else{
				
				return _instance ;
				
			}
			
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
