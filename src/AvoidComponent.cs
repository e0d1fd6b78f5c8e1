/// <summary>
/// Stub avoidance component: Init reports success, and the other two hooks are empty.
/// </summary>
public class AvoidComponent
{
    public bool Init()
    {
        return true;
    }

    public void OnFixedUpdate()
    {

    }
    
    public void ClearALL()
    {
        
    }
}
