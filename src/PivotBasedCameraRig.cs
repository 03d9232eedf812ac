using UnityEngine;


/// <summary>
/// This script is designed to form the base for scripts that follow targets, for example cameras and gun sights.
/// It is designed to provide the pivot - the point which the camera orbits (ie, the head of the character), 
/// but does not actually provided that functionality as some games may not require it.
/// To function correctly, the reference to the child camera object must be set, so that the hierarchy is:
///  - Pivot
///     - Camera
/// </summary>

public abstract class PivotBasedCameraRig : AbstractTargetFollower
{
    // This script is designed to be placed on the root object of a camera rig,
    // comprising 3 gameobjects, each parented to the next:

    // 	Camera Rig
    // 		Pivot
    // 			Camera

    protected Transform m_Cam;                  // the transform of the camera
    protected Transform m_Pivot;                // the point at which the camera pivots around
    protected Vector3 m_LastTargetPosition;


    /// <summary>
    /// A Camera must exist among the children. If there is none, reading .transform on the null
    /// result throws. Subclasses that override this should call base so that m_Cam and m_Pivot are
    /// set.
    /// </summary>
    protected virtual void Awake()
    {
        // find the camera in the object hierarchy
        m_Cam = GetComponentInChildren<Camera>().transform;
        // The pivot is the camera's direct parent, following the Rig > Pivot > Camera hierarchy.
        m_Pivot = m_Cam.parent;
    }
}
