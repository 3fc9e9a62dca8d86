/*
 * Fires the selected launcher while the left mouse button is held, at most once per rechargeRate
 * seconds; keys 1 to 3 pick launcher index 0 to 2.
 */
using UnityEngine;

public class ArcReactorDemoGunController : MonoBehaviour {
	
    public ArcReactor_Launcher[] launchers;

    public int selectedLauncher = 0;

    float recharge =0;
    public float rechargeRate = 1;
	
    // Update is called once per frame
    void Update(){

        if (Input.GetKey(KeyCode.Alpha1)){
            selectedLauncher = 0;
        }

        if (Input.GetKey(KeyCode.Alpha2))
        {
            selectedLauncher = 1;
        }

        if (Input.GetKey(KeyCode.Alpha3))
        {
            selectedLauncher = 2;
        }

        // Counts down toward zero, and the clamp makes it land exactly on 0 so the equality test
        // below can pass.
        recharge = Mathf.Clamp(recharge - Time.deltaTime, 0f, 1000f);

        Screen.lockCursor = true;

        if (Input.GetMouseButton(0) && recharge == 0) {
            launchers[selectedLauncher].LaunchRay();
            recharge = rechargeRate;
        }
    }
}
