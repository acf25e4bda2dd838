using UnityEngine;

public class OxygenBubble : MonoBehaviour
{
    public int oxygenRestoreAmount = 20;

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Ensure the object colliding with the bubble is the dolphin
        if (collision.CompareTag("Dolphin"))
        {
            // The OxygenBar is looked up on the dolphin itself, so it must sit on the object
            // tagged Dolphin.
            OxygenBar oxygenScript = collision.GetComponent<OxygenBar>();

            if (oxygenScript != null)
            {
                oxygenScript.RestoreOxygen(oxygenRestoreAmount);
            }
        }
    }
}
