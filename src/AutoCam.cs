/*
 * Moves the camera rig toward the target's x and z and snaps its height to one of eight fixed
 * levels picked by the band the target's y falls in. Both moves are smoothed with SmoothDamp. It
 * then moves up to five background objects, held as static fields on SceneCtrs, each by its own
 * rule relative to the camera's new position, so the layers follow the camera at different rates.
 * FollowTarget overrides the base follower's hook and does all of this work.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自動視角
/// </summary>

[ExecuteInEditMode]
public class AutoCam : PivotBasedCameraRig
{

    float smoothTimeback;

    /// <summary>
    /// Each velocity field carries the SmoothDamp state for one object across frames, so the camera
    /// and every layer keep separate fields.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private Vector3 velocity1 = Vector3.zero;
    private Vector3 velocity2 = Vector3.zero;
    private Vector3 velocity3 = Vector3.zero;
    private Vector3 velocity4 = Vector3.zero;
    private Vector3 velocity5 = Vector3.zero;
    float smoothTime = 0.5f;


    protected override void FollowTarget(float deltaTime)
    {
        float targetPosx = m_Target.position.x;//目標x位
        float targetPosy = m_Target.position.y;//目標y位

        Vector3 pos;
        pos = new Vector3();

        pos.x = m_Target.position.x;
        pos.z = m_Target.position.z;

        // A target y of 100 or more maps to 106, and below 10 maps to 1. Otherwise each 15-unit
        // band from 10 up maps to its lower edge plus 6, so y = 47 falls in [40, 55) and gives 46.
        // The goal height stays fixed while the target moves inside a band, and the camera rises
        // or drops only when a band edge is crossed.
        if (targetPosy >= 100)
        {
            pos.y = 106;
        }
        else if (targetPosy >= 85)
        {
            pos.y = 91;
        }
        else if (targetPosy >= 70)
        {
            pos.y = 76;
        }
        else if (targetPosy >= 55)
        {
            pos.y = 61;
        }
        else if (targetPosy >= 40)
        {
            pos.y = 46;
        }
        else if (targetPosy >= 25)
        {
            pos.y = 31;
        }
        else if (targetPosy >= 10)
        {
            pos.y = 16;
        }
        else if (targetPosy < 10)
        {
            pos.y = 1;
        }

        // The camera eases toward the goal over roughly smoothTime, 0.5 s.
        transform.position = Vector3.SmoothDamp(transform.position, pos, ref velocity, smoothTime);

        targetPosy = transform.position.y;

        // Each layer is null-checked, so a scene can leave any of the five unset.
        if (SceneCtrs.backObj1 != null)
        {
            Vector3 pos1;
            pos1 = new Vector3();

            // The first layer drifts opposite to the camera at one twentieth of its x, so a camera
            // x of 40 gives a goal x of -2. Its own y and z are kept.
            pos1.x = -transform.position.x * 1 / 20;
            pos1.y = SceneCtrs.backObj1.transform.position.y;
            pos1.z = SceneCtrs.backObj1.transform.position.z;
            SceneCtrs.backObj1.transform.position = Vector3.SmoothDamp(SceneCtrs.backObj1.transform.position, pos1, ref velocity1, smoothTimeback);
        }

        if (SceneCtrs.backObj2 != null)
        {
            Vector3 pos2;
            pos2 = new Vector3();

            pos2.x = SceneCtrs.backObj2.transform.position.x;
            pos2.y = SceneCtrs.backObj2.transform.position.y;
            pos2.z = SceneCtrs.backObj2.transform.position.z;
            SceneCtrs.backObj2.transform.position = Vector3.SmoothDamp(SceneCtrs.backObj2.transform.position, pos2, ref velocity2, smoothTimeback);
        }

        if (SceneCtrs.backObj3 != null)
        {
            Vector3 pos3;
            pos3 = new Vector3();

            // The third layer follows at 90% of the camera's x and 93% of its y, so a camera at
            // (100, 76) gives (90, 70.68), with its z kept.
            pos3.x = transform.position.x * 0.9f;
            pos3.y = transform.position.y * 0.93f;
            pos3.z = SceneCtrs.backObj3.transform.position.z;
            SceneCtrs.backObj3.transform.position = Vector3.SmoothDamp(SceneCtrs.backObj3.transform.position, pos3, ref velocity3, smoothTimeback);
        }

        if (SceneCtrs.backObj4 != null)
        {
            Vector3 pos4;
            pos4 = new Vector3();

            // The fourth layer tracks the camera's x fully and 95% of its y.
            pos4.x = transform.position.x;
            pos4.y = transform.position.y * 0.95f;
            pos4.z = SceneCtrs.backObj4.transform.position.z;
            SceneCtrs.backObj4.transform.position = Vector3.SmoothDamp(SceneCtrs.backObj4.transform.position, pos4, ref velocity4, smoothTimeback);
        }

        if (SceneCtrs.backObj5 != null)
        {
            Vector3 pos5;
            pos5 = new Vector3();

            // The fifth layer tracks the camera's x and y fully and keeps only its own z.
            pos5.x = transform.position.x;
            pos5.y = transform.position.y;
            pos5.z = SceneCtrs.backObj5.transform.position.z;
            SceneCtrs.backObj5.transform.position = Vector3.SmoothDamp(SceneCtrs.backObj5.transform.position, pos5, ref velocity5, smoothTimeback);
        }
    }
}
