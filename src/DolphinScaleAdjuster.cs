using UnityEngine;

/// <summary>
/// Flips the dolphin sprite by the side the cursor is on, once the cursor is more than the
/// threshold away.
/// </summary>
public class DolphinScaleAdjuster : MonoBehaviour
{
    public float scaleAdjustmentDistanceThreshold = 2f; // Adjust this distance as needed
    private Vector3 initialScale;

    void Start()
    {
        initialScale = transform.localScale; // Store the initial scale of the dolphin
    }

    void Update()
    {
        AdjustScaleBasedOnMouseDirection();
    }

    void AdjustScaleBasedOnMouseDirection()
    {
        // Get the dolphin's current position
        Vector3 dolphinPosition = transform.position;

        // Get the mouse position in the world
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Zeroed so the camera's depth does not add to the distance measured against the
        // threshold.
        mousePosition.z = 0f; // Ignore the Z-axis

        // Calculate the distance between the dolphin and the mouse cursor
        float distanceToMouse = Vector3.Distance(dolphinPosition, mousePosition);

        // Adjust the dolphin's scale gradually
        if (distanceToMouse > scaleAdjustmentDistanceThreshold) // If mouse cursor is far from the dolphin
        {
            // Every branch starts from the stored scale, so no flip from an earlier frame carries
            // over.
            Vector3 adjustedScale = initialScale; // Reset the scale

            // Modify the dolphin's scale based on the mouse position
            if (mousePosition.x < dolphinPosition.x && mousePosition.y < dolphinPosition.y)
            {
                // Move left and down
                adjustedScale.y = -Mathf.Abs(adjustedScale.y); // Adjust vertical scaling
            }
            else if (mousePosition.x < dolphinPosition.x && mousePosition.y > dolphinPosition.y)
            {
                // Move left and up
                adjustedScale.y = -Mathf.Abs(adjustedScale.y); // Adjust vertical scaling
            }
            else if (mousePosition.x > dolphinPosition.x && mousePosition.y < dolphinPosition.y)
            {
                // Move right and down
                adjustedScale.x = Mathf.Abs(adjustedScale.x); // Adjust horizontal scaling
            }

            else if (mousePosition.x > dolphinPosition.x && mousePosition.y > dolphinPosition.y)
            {
                // Move right and up
                adjustedScale.y = Mathf.Abs(adjustedScale.y); // Adjust vertical scaling
            }

            // When the cursor lies exactly level with or in line with the dolphin, no branch
            // matches and the stored scale is used.
            transform.localScale = adjustedScale; // Update the dolphin's scale
        }
        else
        {
            // If the mouse cursor is close to the dolphin, reset the scale
            transform.localScale = initialScale;
        }
    }
}
