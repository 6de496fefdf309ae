/*
 * Polls its AsyncTask each frame and destroys its own GameObject once the task reports done.
 */
using UnityEngine;

public class AsyncProgress : MonoBehaviour {
    public AsyncTask asyncTask;

    void Update() {
        if (asyncTask != null) {
            if (asyncTask.Update()) {
                asyncTask = null;
                Destroy(gameObject);
            }
        }
    }
}
