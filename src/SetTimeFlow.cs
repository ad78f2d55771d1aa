/*
 * Copies the inspector-set time flow value into Global.timeFlow when called.
 */
using UnityEngine;

public class SetTimeFlow : MonoBehaviour {

    public int timeFlow;

    public void SetFlowTime() {
        Global.timeFlow = timeFlow;
    }
}
