using System.Linq;
using UnityEngine;

/// <summary>
/// The ArcReactor demo scene, built in code: three launchers, the gun and the auto shooter that
/// fire them, the orbiting sphere, the teleport zone, and a walker with a Collider.
/// </summary>
public class ArcDemoScene
{
    public ArcReactor_Launcher[] Launchers;
    public ArcReactorDemoGunController Gun;
    public ArcReactorDemoAutoShooter AutoShooter;
    public ArcReactorDemoOrbitSphere Sphere;
    public ArcReactorDemoTeleportZone Zone;
    public GameObject Walker;

    public static ArcDemoScene Build()
    {
        ArcDemoScene scene = new ArcDemoScene();
        scene.Launchers = Enumerable.Range(1, 3).Select(i => new GameObject("Launcher" + i).AddComponent<ArcReactor_Launcher>()).ToArray();
        scene.Gun = new GameObject("Gun").AddComponent<ArcReactorDemoGunController>();
        scene.Gun.launchers = scene.Launchers;
        scene.AutoShooter = new GameObject("AutoShooter").AddComponent<ArcReactorDemoAutoShooter>();
        scene.AutoShooter.launchers = scene.Launchers;

        scene.Sphere = new GameObject("OrbitSphere").AddComponent<ArcReactorDemoOrbitSphere>();
        scene.Sphere.transform.position = new Vector3(0, 2, 0);
        scene.Sphere.center = new Vector3(0, 0, 0);
        scene.Sphere.radius = 5;
        scene.Sphere.angularSpeed = 90;

        scene.Zone = new GameObject("TeleportZone").AddComponent<ArcReactorDemoTeleportZone>();
        scene.Zone.teleportTo = new Vector3(0, 0, -20);
        scene.Walker = new GameObject("Walker");
        scene.Walker.transform.position = new Vector3(10, 0, 0);
        scene.Walker.AddComponent<Collider>();
        return scene;
    }
}
