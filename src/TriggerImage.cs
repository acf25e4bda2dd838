using UnityEngine;

/// <summary>
/// Shows a tip when the dolphin enters, then hides it and destroys this trigger on the next left
/// click.
/// </summary>
public class TriggerImage : MonoBehaviour
{
    public GameObject imageObject; // The image to show when the dolphin enters
    private bool isImageVisible;

    void Start()
    {
        if (imageObject != null)
        {
            imageObject.SetActive(false); // Hide the image at start
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Dolphin") && imageObject != null)
        {
            imageObject.SetActive(true);
            isImageVisible = true;
        }
    }

    void Update()
    {
        // Hide the image on click and remove the trigger
        if (isImageVisible && Input.GetMouseButtonDown(0) && imageObject != null)
        {
            imageObject.SetActive(false);
            isImageVisible = false;
            // Removing the trigger object means the tip shows only once.
            Destroy(gameObject);
        }
    }
}
