/*
 * Runs a six-question, two-answer quiz and then loads scene 1 labelled with a result name. Each
 * answer button only sets a flag. Update, while inQuiz, records the choice for the current
 * question and calls nextQuestion, which clears the flags, advances the counter and shows the next
 * question chosen from earlier answers. Questions 1 to 3 fill three pairwise keys, question 4
 * narrows one into pgs, question 5 narrows two into glwe, and question 6 maps the pgs and glwe
 * pair to winner. resetQuiz must be called to begin, and after question 6 startGame passes winner
 * to the LevelLoader.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrologManager : MonoBehaviour
{

    /// <summary>
    /// Gates Update's answer handling. resetQuiz sets it and reaching question 7 clears it.
    /// </summary>
    public bool inQuiz;
    public GameObject returnButton;
    public GameObject UIpanel;
    public LevelLoader lvlLoader;


    /// <summary>
    /// Click flags set by answer1 and answer2 and consumed on the next Update. If both are set in
    /// one frame, answer 1 is used because its branch is checked first.
    /// </summary>
    bool answer1clicked;
    bool answer2clicked;

    public Button answer1Button;
    public Button answer2Button;

    

    public Text questionText;
    public Text answer1Text;
    public Text answer2Text;

    /// <summary>
    /// Results of questions 1 to 3, each one of two lowercase keys. For example, envyVSwrath is
    /// "wrath" after answer 1 or "envy" after answer 2.
    /// </summary>
    string envyVSwrath;
    string lustvsgula;
    string pridevsgreed;

    string pridevssloth;
    string greedvssloth;

    /// <summary>
    /// pgs holds the question 4 result, one of "pride", "greed" or "sloth". glwe holds the question
    /// 5 result, one of "lust", "gula", "wrath" or "envy".
    /// </summary>
    string pgs;
    string glwe;

    /// <summary>
    /// Result label passed to LevelLoader.LoadLevel; it stays unchanged if no question 6 case
    /// matches.
    /// </summary>
    string winner;

    /// <summary>
    /// Number of the question on screen, 1 to 6. Reaching 7 ends the quiz and the counter then
    /// moves to 8.
    /// </summary>
    int questionNumber=1;

    private void Start()
    {
        // Frees and shows the cursor so the answer buttons can be clicked.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

    }

    private void Update()
    {
        if (inQuiz)
        {
            
            if (answer2clicked || answer1clicked)
            {
                if (answer1clicked)
                {
                    // Questions 1 to 3 store answer 1's key directly: "wrath", "lust" and "pride"
                    // in turn.
                    if (questionNumber <= 3)
                    {
                        if (questionNumber == 1)
                        {
                            
                            envyVSwrath = "wrath";
                        }
                        if (questionNumber == 2)
                        {
                            lustvsgula = "lust";
                        }
                        if (questionNumber == 3)
                        {
                            pridevsgreed = "pride";

                        }
                    }
                    else if (questionNumber == 4)
                    {
                       
                        // Answer 1 on question 4 keeps the question 3 result, so pgs becomes
                        // "pride" or "greed".
                        if (pridevsgreed == "pride")
                        {
                            pgs = "pride";
                        }
                        else if (pridevsgreed == "greed")
                        {
                            pgs = "greed";
                        }
                    }
                    else if (questionNumber == 5)
                    {
                        // Question 5 chooses from the pair of keys stored by questions 1 and 2.
                        // Example: with "wrath" and "lust", answer 1 gives glwe "wrath" and answer
                        // 2 gives "lust". With "envy" and "gula", answer 1 gives "gula" and answer
                        // 2 gives "envy".
                        if (lustvsgula == "lust" && envyVSwrath == "envy")
                        {
                            glwe = "lust";
                        }
                        else if (envyVSwrath == "envy" && lustvsgula == "gula")
                        {
                            glwe = "gula";
                        }
                        else if(envyVSwrath == "wrath" && lustvsgula == "lust")
                        {
                            glwe = "wrath";
                        }
                        else if (envyVSwrath == "wrath" && lustvsgula == "gula")
                        {
                            glwe = "wrath";
                        }
                    }
                    else if (questionNumber == 6)
                    {
                        // Covers all 12 combinations of the 3 pgs and 4 glwe values for answer 1.
                        // The "gula" key is shown as "Gluttony". Example: pgs "greed" with glwe
                        // "wrath" gives "Greed" here and "Wrath" in the answer 2 table.
                        if ((pgs=="pride" && glwe=="envy"))
                        {
                            winner = "Pride";
                        }
                        else if (pgs == "pride" && glwe == "wrath")
                        {
                            winner = "Wrath";
                        }
                        else if (pgs == "pride" && glwe == "gula")
                        {
                            winner = "Gluttony";
                        }
                        else if (pgs == "pride" && glwe == "lust")
                        {
                            winner = "Lust";
                        }
                        else if (pgs == "sloth" && glwe == "envy")
                        {
                            winner = "Sloth";
                        }
                        else if (pgs == "sloth" && glwe == "wrath")
                        {
                            winner = "Wrath";
                        }
                        else if (pgs == "sloth" && glwe == "gula")
                        {
                            winner = "Gluttony";
                        }
                        else if (pgs == "sloth" && glwe == "lust")
                        {
                            winner = "Lust";
                        }
                        else if (pgs == "greed" && glwe == "envy")
                        {
                            winner = "Greed";
                        }
                        else if (pgs == "greed" && glwe == "wrath")
                        {
                            winner = "Greed";
                        }
                        else if (pgs == "greed" && glwe == "gula")
                        {
                            winner = "Gluttony";
                        }
                        else if (pgs == "greed" && glwe == "lust")
                        {
                            winner = "Lust";
                        }
                         

                    }
                }
                else if(answer2clicked)
                {
                    // Answer 2 keys for questions 1 to 3 are "envy", "gula" and "greed".
                    if (questionNumber <= 3)
                    {
                        if (questionNumber == 1)
                        {
                            envyVSwrath = "envy";
                        }
                        if (questionNumber == 2)
                        {
                            lustvsgula = "gula";
                        }
                        if (questionNumber == 3)
                        {
                            pridevsgreed = "greed";

                        }
                    }
                    else if (questionNumber == 4)
                    {
                        // Both branches set "sloth", so after answer 2 pgs is "sloth" whatever
                        // question 3 stored.
                        if (pridevsgreed == "pride")
                        {
                            pgs = "sloth";
                        }
                        else if (pridevsgreed == "greed")
                        {
                            pgs = "sloth";
                        }
                    }
                    else if (questionNumber == 5)
                    {
                        // Answer 2 counterpart of the question 5 table. For example, "envy" with
                        // "lust" gives glwe "envy", while "wrath" with "gula" gives "gula".
                        if (lustvsgula == "lust" && envyVSwrath == "envy")
                        {
                            glwe = "envy";
                        }
                        else if (envyVSwrath == "envy" && lustvsgula == "gula")
                        {
                            glwe = "envy";
                        }
                        else if (envyVSwrath == "wrath" && lustvsgula == "lust")
                        {
                            glwe = "lust";
                        }
                        else if (envyVSwrath == "wrath" && lustvsgula == "gula")
                        {
                            glwe = "gula";
                        }
                    }
                    else if (questionNumber == 6)
                    {
                        // Answer 2 table for the same 12 pairs. Example: pgs "pride" with glwe
                        // "envy" gives "Envy", where answer 1 gives "Pride".
                        if ((pgs == "pride" && glwe == "envy"))
                        {
                            winner = "Envy";
                        }
                        else if (pgs == "pride" && glwe == "wrath")
                        {
                            winner = "Pride";
                        }
                        else if (pgs == "pride" && glwe == "gula")
                        {
                            winner = "Pride";
                        }
                        else if (pgs == "pride" && glwe == "lust")
                        {
                            winner = "Pride";
                        }
                        else if (pgs == "sloth" && glwe == "envy")
                        {
                            winner = "Envy";
                        }
                        else if (pgs == "sloth" && glwe == "wrath")
                        {
                            winner = "Sloth";
                        }
                        else if (pgs == "sloth" && glwe == "gula")
                        {
                            winner = "Sloth";
                        }
                        else if (pgs == "sloth" && glwe == "lust")
                        {
                            winner = "Sloth";
                        }
                        else if (pgs == "greed" && glwe == "envy")
                        {
                            winner = "Envy";
                        }
                        else if (pgs == "greed" && glwe == "wrath")
                        {
                            winner = "Wrath";
                        }
                        else if (pgs == "greed" && glwe == "gula")
                        {
                            winner = "Greed";
                        }
                        else if (pgs == "greed" && glwe == "lust")
                        {
                            winner = "Greed";
                        }

                    }

                }
                // Runs once per handled click. nextQuestion clears both flags, so the same click
                // is not scored again on the next frame.
                nextQuestion();
            }
        }
    }
    /// <summary>
    /// Only latches the choice; Update applies it to the current question on the next frame.
    /// </summary>
    public void answer1()
    {

        answer1clicked = true;

    }
    public void answer2()
    {
        answer2clicked = true;
    }
    void endQuiz()
    {

    }
    /// <summary>
    /// Starts at question 1 and shows its text. Stored answers are not cleared, but each one is
    /// rewritten by its own question before a later question reads it.
    /// </summary>
    public void resetQuiz()
    {
        questionNumber = 1;
        inQuiz = true;
        
        questionText.text = "You find out your ex slept with someone else a week after you've broken up, you will get";
        answer1Text.text = "Angry";
        answer2Text.text = "Jealous";
    }
    /// <summary>
    /// Clears the click flags, advances the counter and writes the next question. The branches for
    /// questions 4 to 6 test the same keys as Update's scoring branches, so the question shown
    /// matches the table that scores it.
    /// </summary>
    void nextQuestion()
    {
        answer1clicked = false;
        answer2clicked = false;
        questionNumber++;
        
       
        if(questionNumber == 2)
        {

            questionText.text = "Which option is more enjoyable to you?";
            answer1Text.text = "Sex";
            answer2Text.text = "Food";
        }
        else if (questionNumber == 3)
        {

            questionText.text = "What is more important to you?";
            answer1Text.text = "To be remembered";
            answer2Text.text = "To be rich";
        }
        else if (questionNumber == 4)
        {
            // The question 4 wording depends on whether question 3 stored "pride" or "greed".
            if (pridevsgreed == "pride")
            {
                questionText.text = "Most of your life you've been?";
                answer1Text.text = "Getting achievements";
                answer2Text.text = "Chilling";
            }else if(pridevsgreed=="greed")
            {
                questionText.text = "Will you work hard to obtain as much money as possible?";
                answer1Text.text = "Yes";
                answer2Text.text = "I work to pay my bills";
            }
        }
        else if (questionNumber == 5)
        {
            // The question 5 wording is chosen from the four possible pairs of question 1 and 2
            // results.
            if (lustvsgula == "lust" && envyVSwrath == "envy")
            {
                questionText.text = "How would you deal with a break up?";
                answer1Text.text = "Find someone else";
                answer2Text.text = "stalk on social media until I'm over the relationship";
            }
            else if(envyVSwrath == "envy" && lustvsgula =="gula")
            {
                questionText.text = "If you find out your crush likes someone else, you will";
                answer1Text.text = "Eat ice cream and cry";
                answer2Text.text = "Get jealous and try to find details on who they like.";
            }
            else if (envyVSwrath == "wrath" && lustvsgula == "lust")
            {
                questionText.text = "How would you deal with someone making a move on your date?";
                answer1Text.text = "Start a fight";
                answer2Text.text = "Touch my date affectionately hoping they get the message";
            }
            else if (envyVSwrath == "wrath" && lustvsgula=="gula")
            {
                questionText.text = "What would you do when finishing an argument?";
                answer1Text.text = "Call a friend to complain and get angry about the situation";
                answer2Text.text = "Eat while I think about the fight";
            }

        }
        else if (questionNumber == 6)
        {
             // The question 6 wording is chosen from the same 12 pgs and glwe pairs that the
             // scoring tables use.
             if (pgs == "pride" && glwe=="envy")
            {
                questionText.text = "Your ex moved on and you are still in love, your friend ask how you're feeling about it, you will say?";
                answer1Text.text = "I moved on too";
                answer2Text.text = "Avoid the question and try to get details";
            }
            else if (pgs == "pride" && glwe == "wrath")
            {
                questionText.text = "When you're losing in an argument, you will?";
                answer1Text.text = "Scream and try win the argument";
                answer2Text.text = "Say this conversation is'nt worth your time";
            }
            else if (pgs == "pride" && glwe == "gula")
            {
                questionText.text = "You are on a diet and your friends are going to a junk-food restaurant, you will";
                answer1Text.text = "Break the diet to eat with my friends";
                answer2Text.text = "Tell them you are on a diet";
            }
            else if (pgs == "pride" && glwe == "lust")
            {
                questionText.text = "Will you hook up with your friend's ex?";
                answer1Text.text = "Yes";
                answer2Text.text = "No";
            }
            else if (pgs == "sloth" && glwe == "envy")
            {
                questionText.text = "How will you deal with being cheated?";
                answer1Text.text = "Stay at home until im feeling better";
                answer2Text.text = "Find someone else as fast as possible to get back at them";
            }
            else if (pgs == "sloth" && glwe == "wrath")
            {
                questionText.text = "You find out your friend is getting into a bar fight that is 5km away, you will";
                answer1Text.text = "Get there asap to help your friend";
                answer2Text.text = "Stay out of it";
            }
            else if (pgs == "sloth" && glwe == "gula")
            {
                questionText.text = "Its late at night and you are hungry, you will";
                answer1Text.text = "Eat anything I can find";
                answer2Text.text = "Go to sleep hungry";
            }
            else if (pgs == "sloth" && glwe == "lust")
            {
                questionText.text = "You see someone you find attractive, you will";
                answer1Text.text = "Start a conversation";
                answer2Text.text = "Make eye contact and stay passive";
            }
            else if (pgs == "greed" && glwe == "envy")
            {
                questionText.text = "If a co-worker gets a promotion you want,you will think";
                answer1Text.text = "About the money he is making now";
                answer2Text.text = "About how lucky he is and im not";
            }
            else if (pgs == "greed" && glwe == "wrath")
            {
                questionText.text = "You got mugged by an amateur thief, but you managed to pin him to the ground to get your money back, you will";
                answer1Text.text = "Take the money and all his stuff";
                answer2Text.text = "Take the money and beat him up";
            }
            else if (pgs == "greed" && glwe == "gula")
            {
                questionText.text = "After a long day you haven't eaten you stop to buy a sandwich, The price is 25$. you will";
                answer1Text.text = "Pay anyway";
                answer2Text.text = "Not pay and eat later";
            }
            else if (pgs == "greed" && glwe == "lust")
            {
                questionText.text = "Would you ever pay for sex?";
                answer1Text.text = "Yes";
                answer2Text.text = "No";
            }
        }
        else if(questionNumber == 7)
        {
            

            // Clearing inQuiz stops Update from reacting to further clicks while the scene loads.
            inQuiz = false;
            startGame();

            // Moves the counter to 8, which matches no branch here.
            questionNumber++;
        }
    }

    /// <summary>
    /// Hides the return button and quiz panel, then loads build index 1 labelled with winner.
    /// </summary>
    public void startGame()
    {
        returnButton.SetActive(false);
        UIpanel.SetActive(false);
        lvlLoader.LoadLevel(1,winner);
      
        
    }
    


}
