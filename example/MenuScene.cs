using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's quiz as the menu scene holds it: the WinnerID object, the level loader with its
/// loading screen and progress text, and the quiz with its texts, buttons and panel, joined to the
/// loader. Unity builds these from the scene; here the host does.
/// </summary>
public sealed class MenuScene
{
    public readonly winnerId Winner;
    public readonly LevelLoader Loader;
    public readonly PrologManager Quiz;

    public MenuScene()
    {
        var id = new GameObject("WinnerID") { tag = "WinnerID" };
        Winner = id.AddComponent<winnerId>();

        Loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
        Loader.LoadingScreen = new GameObject("LoadingScreen");
        Loader.LoadingScreen.SetActive(false);
        Loader.progressText = Ui<Text>("ProgressText");

        Quiz = new GameObject("PrologManager").AddComponent<PrologManager>();
        Quiz.questionText = Ui<Text>("QuestionText");
        Quiz.answer1Text = Ui<Text>("Answer1Text");
        Quiz.answer2Text = Ui<Text>("Answer2Text");
        Quiz.answer1Button = Ui<Button>("Answer1Button");
        Quiz.answer2Button = Ui<Button>("Answer2Button");
        Quiz.returnButton = new GameObject("ReturnButton");
        Quiz.UIpanel = new GameObject("UIPanel");
        Quiz.lvlLoader = Loader;
    }

    static T Ui<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>Presses start, then the answer button each answer names (1 or 2), one frame
    /// apart, calling back with each question and the answer taken.</summary>
    public void Answer(string[] answers, System.Action<string, string> shown = null)
    {
        Engine.Step();
        Quiz.resetQuiz();
        foreach (var a in answers)
        {
            shown?.Invoke(Quiz.questionText.text, a == "1" ? Quiz.answer1Text.text : Quiz.answer2Text.text);
            if (a == "1") Quiz.answer1(); else Quiz.answer2();
            Engine.Step();
        }
    }
}
