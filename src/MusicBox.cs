/*
 * Plays a list of clips with crossfades using two AudioSources: sources[0] holds the current track
 * and sources[1] the outgoing one during a fade. Setting Track waits for any running fade, then
 * fadeTracks swaps the sources, starts the clip through runTrack and ramps the volumes. Update
 * starts the next track fade_time seconds before the end: the same one in Loop mode, the next
 * index in Normal mode, and a RandDeck pick in Shuffle mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicBox : MonoBehaviour {

	public enum PlayMode
	{
		Shuffle=0,
		Normal=1,
		Loop=2
	}

	private AudioSource[] sources;


	[SerializeField]private string     title;
	public float                       volume 		= 1f;
	[SerializeField]private int        fade_time 	= 1;
	[SerializeField]private int        total_time;
	[SerializeField]private int  	   time;
	[SerializeField]private bool       show_tracks 	= true;
	[SerializeField]private bool 	   is_playing;

	[SerializeField]private List<AudioClip> tracks	= new List<AudioClip>();



	private ArrayList                  random = new ArrayList();
	private bool                       is_fading;
	private bool  					   is_empty 	= true;
	private int						   rand_result 	= -1;
	private int						   rand_size	= 1;
	private int 					   index = -1;
	public PlayMode                    Mode;

	public bool                        Autorun 	= true;


	public System.Action               OnTrackStart,
									   OnTrackToggle;


	void Awake()
    {
        sources = new AudioSource[2]{gameObject.AddComponent<AudioSource>(),gameObject.AddComponent<AudioSource>()};
        sources[0].hideFlags = sources[1].hideFlags = HideFlags.HideInInspector;



	}


	// Use this for initialization
	void Start () 
	{
		if (Autorun)NextTrack();


		
	}
	


	void Update()
	{
		if (!is_empty)
		{
			is_playing = sources[0].isPlaying;



			if (is_playing)
			{
				try 
				{
					// Whole seconds played, as samples divided by the sample rate.
					time = sources[0].timeSamples/sources[0].clip.frequency;
				}	
                catch(System.Exception)
				{
					time = 0;
				}
			}

			// Example: a 180 s clip with fade_time 1 starts the change when time reaches 179.
			if (time >= (total_time - fade_time))
			{
				if (Mode == PlayMode.Loop)
				{
					Track = index;
				}
				else
				{
					NextTrack();
				}

			}
		}
	}
	

	public void NextTrack()
	{
	
		switch(Mode)
		{
		case PlayMode.Shuffle:
			Track = RandDeck;
			break;
		default:

			// Index starts at -1, so the first call plays clip 0; after the last clip it wraps
			// back to 0.
			index ++;  
			if (index >= tracks.Count)index = 0; 
			Track = index;

			break;
		}
	}



	public bool Toggle()
	{
		if (is_playing)
		{
            sources[0].Pause();
			if (is_fading)sources[1].Pause();
		}
		else
		{
            sources[0].Play();
			if (is_fading)sources[1].Play();
		}

		is_playing = !is_playing;

		if (OnTrackToggle != null) OnTrackToggle();


		return is_playing;
	}




	public int Track
	{

		get
		{
			return index;
		}
		set
		{
			try
			{
                // Also tests the index: an out-of-range value throws, and the setter returns
                // without starting a fade.
                sources[1].clip = tracks[value];
			}
            catch (System.Exception)
			{

				return;
			}

            StartCoroutine(waitForFadeEnd(value));
		}
	}

	public List<AudioClip> Tracklist
	{
		get
		{
			return tracks;
		}
		set
		{
			if (value != null && value.Count > 0)
			{
				index = -1;
				tracks = value;
			}
		}
	}

	public float Volume
	{	
		get
		{
			return volume;
		}
		set
		{
			volume = value;

			// During a fade only the stored value changes; fadeTracks applies it to both sources
			// when the fade ends.
			if (!is_fading)
			{
				try
				{
                    sources[1].volume = sources[0].volume = volume;
				}
                catch (System.Exception)
				{
				
				}
				return;
			}
		}
		
	}


	public int Crossfade
	{
		get
		{
			return fade_time;
		}
		set
		{
			// Clamped to 0..10 s; e.g. 15 becomes 10.
			if (value < 0) 			value = 0;
			else if (value > 10)	value = 10;
			
			fade_time = value;
		}
		
	}


	public bool isPlaying
	{
		get
		{
			
			return is_playing;
		}
	}

	public string Title
	{
		
		get
		{
			return title;
		}
	}

	public int TrackTime
	{
		get
		{
			return time;
		}
	}
	
	public int TrackTotal
	{
		get
		{
			return total_time;
		}
	}

    /// <summary>
    /// Polls once per frame until the current fade is over, so that fades run one after another.
    /// </summary>
    IEnumerator waitForFadeEnd(int track)
    {
        while (is_fading)
            yield return 0;

        index = track;
        StartCoroutine(fadeTracks());
    }



    IEnumerator fadeTracks()
    {
        is_fading = true;


        // The clip set by Track is on sources[1]; after the swap it is the current source, and the
        // old track becomes the one that fades out.
        AudioSource source = sources[0];
        sources[0] = sources[1];
        sources[1] = source;

        int fade_steps = 20;
        // With fade_time 1 there are 0.05 s between the 20 steps.
        float wait_time = (float)fade_time / fade_steps;
        // With volume 1, each step is 0.05, so over 20 steps the new track rises from 0 to the
        // volume while the old one falls to 0.
        float volume_step = volume / fade_steps;

        sources[0].volume = 0;

        runTrack();

        for (int i = 0; i < fade_steps; i++)
        {

            yield return new WaitForSeconds(wait_time);

            sources[0].volume += volume_step;
            sources[1].volume -= volume_step;


        }

        // Volume re-applies the stored volume to both sources now that is_fading is false, so any
        // rounding left by the steps is cleared.
        sources[1].Stop();
        is_fading = false;


        Volume = volume;
    }



	void runTrack()
	{
		time = 0;

		// An empty list or a bad index lands in the catch and marks the box empty, and Update then
		// stops tracking time.
		try
		{
			sources[0].clip =tracks[index];
			total_time = (int)sources[0].clip.length;
			title =sources[0].clip.name;
		}
		catch (System.Exception)
		{
			is_empty = true;
			total_time = 0;
			title = string.Empty;
			return;
		}

		is_empty = false;
		sources[0].Play();


		if (OnTrackStart != null) OnTrackStart();


	}




	
	/// <summary>
	/// Rebuilds the deck of indices when the track count changes or the deck runs out. It then
	/// draws and removes a random index, drawing again if it equals the last result. With zero or
	/// one track it returns 0.
	/// </summary>
	int RandDeck
	{
		get
		{
			int result = 0;
			int new_size = tracks.Count;
			if (new_size != rand_size)
				RandDeck = new_size;
			
			if (rand_size > 1)
			{
				if (random.Count < 1)
					RandDeck = rand_size;
				
				int x;
				do
				{
					x = UnityEngine.Random.Range(0, random.Count);
					result = (int)random[x];
				}
				while (rand_result == result);
				
				random.RemoveAt(x);
			}
			
			rand_result = result;
			
			return result;
		}



		// Refills the deck with every index below value.
		set
		{
			random.Clear();
			rand_size = value;
			
			for (int i =0; i < rand_size; i++)
				random.Add(i);
			

		}
	}

}
