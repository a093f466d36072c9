/*
 * Caches the scene-transition and death-panel animators in Start. Death then fires their "Dead"
 * and "Open" triggers together, so it must run after Start.
 */
using UnityEngine;

public class SetAnimators : MonoBehaviour {

    public GameObject sceneTransition;
    private Animator sceneTransitionAnimator;

    public GameObject deathPanel;
    private Animator deathPanelAnimator;

    // Start is called before the first frame update
    void Start() {
        
        sceneTransitionAnimator = sceneTransition.GetComponent<Animator>();
        deathPanelAnimator = deathPanel.GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update() {
        
    }

    public void Death() {

        sceneTransitionAnimator.SetTrigger("Dead");

        deathPanelAnimator.SetTrigger("Open");

    }

}
