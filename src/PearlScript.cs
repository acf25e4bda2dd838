using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On pickup it shows the inventory icon, tells every BigFish and destroys itself.
/// </summary>
public class PearlScript : MonoBehaviour
{
    public GameObject dolphin;
    public Image pearlImage;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Dolphin"))
        {
            Debug.Log("Pearl collected!");

          if (pearlImage != null)
            {
                pearlImage.enabled = true; // Display the pearl image in inventory
            }

            // Every BigFish in the scene is told, so all of them become ready to react.
            BigFish[] bigFishes = FindObjectsOfType<BigFish>();
            foreach (BigFish bigFish in bigFishes)
            {
                bigFish.CollectPearl(); // Notify each BigFish about the Pearl collection
            }

            // Destroyed last, after the notices, so the icon and fish flags are set before the
            // pearl goes away.
            Destroy(gameObject); // Destroy the Pearl object
        }
    }
    public void RemovePearlFromInventory()
    {
        if (pearlImage != null)
        {
            pearlImage.enabled = false; // Hide the Pearl image
        }
    }
}
