/*
 * Static yaw and rotation helpers on Unity vectors and quaternions; yaw results are degrees in [0,
 * 360), except GetAngleAsix, which gives radians.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 数学工具类
/// </summary>
public class MathTool
{
    static public Quaternion GetYAngle(Quaternion angle, float offsetY)
    {
        // Only the yaw survives: 350 plus 20 is 370, which is fixed to 10.
        float temp = angle.eulerAngles.y + offsetY;
        temp = FixAngle(temp);

        return Quaternion.Euler(0, temp, 0);
    }

    static public Quaternion GetYAngle(Vector3 pos1, Vector3 pos2)
    {
        Vector3 pos = pos1 - pos2;

        // Yaw of the direction from pos2 to pos1: (1,0,0) gives 90, and (-1,0,0) gives -90, which
        // becomes 270.
        return GetYAngle(Quaternion.Euler(0, Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg, 0), 0);
    }

    static public float GetDistance(Vector3 start, Vector3 end)
    {
        Vector3 temp = end - start;
        return temp.magnitude;
    }

    static public bool IsTowardAngle(Quaternion nowAngle, Quaternion nextAngle, float offsetAngle)
    {
        const float RADIUS = 57.2957802f;     // 1个弧度的角度数
        // The dot product of unit rotations is the cosine of half the angle between them, so
        // rotations 60 degrees apart yield 30 here.
        float angle = RADIUS * Mathf.Acos(Mathf.Clamp(Quaternion.Dot(nowAngle, nextAngle), -1f, 1f));

        return angle < offsetAngle;
    }

    static public bool IsInAngle(Vector3 start, Quaternion startAngle, Vector3 end, float angle)
    {
        // angle is compared with a dot product between -1 and 1, not with degrees.
        return (Quaternion.Dot(startAngle, GetYAngle(start, end)) > angle);
    }

    static public void GetAngleAsix(Vector3 start, Vector3 end, ref float value)
    {
        value = Mathf.Atan2((end - start).x, (end - start).z);
    }

    static public float FixAngle(float y)
    {
        while (y < 0)
        {
            y += 360;
        }
        while (y >= 360)
        {
            y -= 360;
        }

        return y;
    }

    static public bool IntersectRay(Ray ray, Vector3 origin1, Vector3 origin2)
    {
        // Only ray.origin is used: the result is true when it lies inside or on the sphere whose
        // diameter joins origin1 and origin2.
        Vector3 v1 = ray.origin - origin1;
        Vector3 v2 = ray.origin - origin2;

        // 视线在两点之间
        return Vector3.Dot(v1, v2) <= 0;
    }
}
