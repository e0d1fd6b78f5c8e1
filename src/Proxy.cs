/*
 * Three placeholder network components, NMSocket, Http and https: Init returns true and the other
 * two hooks are empty, matching the calls ProxyManager makes on each.
 */
using UnityEngine;


////////////////////////////////////////////////////////////////////////////////////////////////////////
/// @class NMSocket
public class NMSocket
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

public class Http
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

public class https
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
