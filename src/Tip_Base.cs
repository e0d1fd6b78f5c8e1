/*
 * Base tip with an empty per-frame hook; Recycle hands the object to Manager_Character.
 */
using UnityEngine;

public class Tip_Base : MonoBehaviour
{
    public virtual void OnTimeUpdate(float deltaTime)
    {
    }


    public virtual void Recycle()
    {
        Manager_Character.Instance.RecycleUIItem(gameObject);
    }
}
