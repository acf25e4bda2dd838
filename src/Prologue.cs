using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Two-picture intro; each left click moves on one step, and the second click loads the first
/// level.
/// </summary>
public class Prologue : MonoBehaviour
{
    public Image pic1;
    public Image pic2;
    private int currentPictureIndex = 0;

    void Start()
    {
        // Ensure the first picture is enabled at the start
        pic1.enabled = true;
        pic2.enabled = false;
    }

    void Update()
    {
       // Check for mouse click
       if (Input.GetMouseButtonDown(0))
            {
            // Change the picture
            currentPictureIndex++;

            // Load "Level 1" after the last picture
            if (currentPictureIndex == 1)
            {
                pic1.enabled = false;
                pic2.enabled = true;
            }
            else if (currentPictureIndex == 2)
            {
                // The scene name must match a scene in the build list for this load to work.
                SceneManager.LoadScene("Level 1");
            }
        }
    }

        
    }
