using System;
using System.Collections.Generic;
using UnityEngine.UI;
using ZenraNia;

/// <summary>
/// Asks for the product of two digits, with one right answer among the answer buttons. The right
/// answer closes the gate and calls onPassed; a wrong one plays the wrong-button sound and closes it.
/// </summary>
public class ParentalGate : PopupUIManagerWindowBase {
    public Text questionText;
    public Text[] answerTexts;

    readonly Random random = new Random();
    string gateName;
    Action onPassed;
    int rightAnswerIndex;

    public void Show(string name, Action onPassed) {
        gateName = name;
        this.onPassed = onPassed;
        int a = random.Next(2, 10);
        int b = random.Next(2, 10);
        questionText.text = a + " x " + b + " = ?";
        rightAnswerIndex = random.Next(answerTexts.Length);
        HashSet<int> usedAnswers = new HashSet<int> { a * b };
        for (int i = 0; i < answerTexts.Length; i++) {
            int answer = a * b;
            // A wrong answer is near the right one, positive and different from every other answer.
            while (i != rightAnswerIndex && (answer <= 0 || !usedAnswers.Add(answer))) {
                answer = a * b + random.Next(-9, 10);
            }
            answerTexts[i].text = answer.ToString();
        }
        base.Show(true, 0f);
    }

    public void OnTapAnswerButton(int index) {
        if (!isTapAllowed) {
            return;
        }
        bool passed = index == rightAnswerIndex;
        GameManager.instance.analyticsKit.Post(gateName + (passed ? "_ParentalGatePassed" : "_ParentalGateFailed"));
        if (!passed) {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.ParentalGateWrongButton, SoundKitChannel.SFX_CHANNEL);
        }
        Close(true, 0f, false);
        if (passed) {
            onPassed();
        }
    }
}
