/*
 * Shows an info image once the Dolphin-tagged object has stayed inside this trigger for waitTime
 * seconds. A left click then hides the image and destroys the area object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstSeconds : MonoBehaviour
{
    public GameObject areaOfEffect; 
    public Image infoImage;  
    public float waitTime = 5f;  

    private float timer = 0f;  
    private bool isInside = false;  

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Dolphin"))  
        {
            isInside = true;  
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Dolphin"))  
        {
            isInside = false;  
            // Leaving resets the count, so the wait must be spent in one continuous stay.
            timer = 0f;  
        }
    }

    void Update()
    {
        if (isInside)
        {
            timer += Time.deltaTime;  
            if (timer >= waitTime)
            {
                infoImage.enabled = true;  
            }
        }

        // This check runs whether or not the dolphin is inside, so the image can still be
        // dismissed after leaving.
        if (Input.GetMouseButtonDown(0) && infoImage.enabled == true)  
        {
            infoImage.enabled = false; 
            Destroy(areaOfEffect);  
        }
    }
}
