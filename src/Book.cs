/*
 * Read lays the book open and hides its cover text. TurnPage moves a page index between -1
 * (closed) and 1. Update slides the book sideways and swings the two page transforms to match that
 * index, and Reset returns it all to the closed state.
 */
using UnityEngine;

public class Book : MonoBehaviour
{
    [HideInInspector]
    public bool reading;
    public Transform[] pages;
    public AudioClip sound;

    Transform myTransform;
    GameObject title;
    float xPos;
    float[] pageAngle;
    float[] pageTarget;
    int currentPage = -1;
    
    void Start()
    {
        myTransform = transform.Find("Book");
		title = myTransform.Find("Text").gameObject;
		pageAngle = new float[2];
		pageTarget = new float[2];
    }
    
    void Update()
    {
        if (!reading)
            return;

		// Index -1 puts the book at local x -0.1 (Vector3.left * 0.1), 0 centres it, and 1 puts it
		// at x 0.1, easing there at rate 2.
		if (currentPage < 0)
			xPos = 0.1f;
		else if (currentPage == 0)
			xPos = 0f;
		else
			xPos = -0.1f;

		myTransform.localPosition = Vector3.Lerp(myTransform.localPosition, Vector3.left * xPos, Time.deltaTime * 2f);
		
		for(int i = 0; i < 2; i++)
		{
			// Page i swings open whenever currentPage is at least i, at 150° per second, clamped
			// to 0–170°. At index 0, page 0 reaches 170° in about 1.13 s while page 1 stays shut.
			if(currentPage >= i)
				pageAngle[i] = Mathf.Clamp(pageAngle[i] + Time.deltaTime * 150f, 0f, 170f);
			else
				pageAngle[i] = Mathf.Clamp(pageAngle[i] - Time.deltaTime * 150f, 0f, 170f);
			
			pages[i].localEulerAngles = new Vector3(0f, 0f, pageAngle[i]);
		}
    }

    void Read()
    {
        xPos = 0.1f;
        reading = true;
        myTransform.localPosition = Vector3.left * xPos;
        transform.localEulerAngles = Vector3.left * 90f;
        title.SetActive(false);
    }

    void TurnPage(int dir)
    {
		// Only -1 and 1 are handled, and the sound plays only when the index actually changes
		// within -1..1.
		switch(dir)
		{
			case -1:
				if(currentPage > -1)
				{
					currentPage--;
					Functions.PlaySound(sound, GetComponent<AudioSource>(), 1f, 0.1f);
				}
				break;
			case 1:
				if(currentPage < 1)
				{
					currentPage++;
					Functions.PlaySound(sound, GetComponent<AudioSource>(), 1f, 0.1f);
				}
				break;
		}
    }

    void Reset()
    {
		currentPage = -1;
		reading = false;
		myTransform.localPosition = Vector3.zero;
		title.SetActive(true);
		for(int i = 0; i < 2; i++)
		{
			pages[i].localEulerAngles = Vector3.zero;
			pageTarget[i] = 0f;
			pageAngle[i] = 0f;
		}
    }
}
