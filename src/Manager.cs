/*
 * Gives subclasses empty virtual hooks for setup, release, frame and time updates.
 */
using UnityEngine; 

public class Manager : MonoBehaviour {
	public virtual void InitManager(){
	}
	public virtual void ReleaseManager(){
	}

	public virtual void OnFrameUpdate(float frameTime){
	}

	public virtual void OnTimeUpdate(float deltaTime){
	}
}
