/*
 * Steps through a fixed set of tutorial pages one at a time, wrapping at both ends. OnNext and
 * OnPre move the step index, and ShowStep activates only the matching page object. Setup does not
 * reset the index, so the view reopens on the last page viewed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialView : View {
    public GameObject[] tutorialStep;
    private int currentStep;

    public override void Setup(ViewParams viewParams) {
		ShowStep ();
    }

    public override bool PreWalkIn() {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    public override void WalkedIn() {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView();
    }

    public override void WalkedOut() {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    public void OnNext() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
		currentStep++;
        // Past the last page it wraps to the first. With 4 pages, step 4 becomes 0.
        if (currentStep >= tutorialStep.Length) {
            currentStep = 0;
        }
		ShowStep();
    }
	public void OnPre() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
		currentStep--;
        // Before the first page it wraps to the last. With 4 pages, -1 becomes 3.
        if (currentStep < 0) {
            currentStep = tutorialStep.Length - 1;
        }
		ShowStep();
    }

	void ShowStep () {
        int count = tutorialStep.Length;
        for (int i = 0; i < count; i++) {
            // Every page but the current one is deactivated.
            tutorialStep[i].SetActive(i == currentStep);
        }
    }

    public void OnBack() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
            ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        });
    }
}
