// Stand-in for the launcher of the third-party ArcReactor ray-effect asset: LaunchRay counts and
// prints which launcher fired. The ray itself is not drawn.
using System;
using UnityEngine;

public class ArcReactor_Launcher : MonoBehaviour
{
    public int rays;

    public void LaunchRay()
    {
        rays++;
        Console.WriteLine(name + " launched a ray");
    }
}
