/*
 * Switches its game object off a fixed time after it becomes active, restarting the timer on each
 * activation.
 */
using UnityEngine;

public class AutoDeactive : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Seconds to stay active; activated at Time.time 3.0 with 0.2, it switches off on the first
    /// frame after 3.2.
    /// </summary>
    [SerializeField]
    float activeTime = 0.2f;

    private bool isActive = false;
    private float activeEndTime;

    #endregion

    private void Update()
    {
        if (gameObject.activeSelf)
        {
            if (!isActive)
            {
                isActive = true;
                activeEndTime = Time.time + activeTime;
            }
            else
            {
                if (activeEndTime < Time.time)
                {
                    gameObject.SetActive(false);
                    isActive = false;
                }
            }
        }else
        {
            isActive = false;
        }
    }

    /// <summary>
    /// Resetting here means the next activation starts a fresh timer, even if the object was
    /// switched off early.
    /// </summary>
    private void OnDisable()
    {
        isActive = false;
    }
}
