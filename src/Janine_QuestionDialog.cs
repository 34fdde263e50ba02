/*
 * Shows a multiple-choice question with randomly rolled rewards, marks the chosen answer and pays
 * the rewards when it was right. On each enable it loads every question record and picks one
 * through getNewQuestion. setContent then fills the texts, rolls both rewards through getRewards
 * and shuffles the answers. checkAnswer colours the buttons and showComment locks them, and
 * exitButton pays out through giveReward before hiding. PlayerPrefs keeps the unlocked question
 * limit, a count of opened questions and a short '#'-separated history of recent picks, while
 * secondChance stays set from useSecondChance until exitButton or giveReward clears it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Janine_QuestionDialog : MonoBehaviour
{
    public Helper2 helper;
    List<GameDataEditor.GDErevJanineQuestionsData> allQuestions;
    GameDataEditor.GDErevJanineQuestionsData questionData;

    public Text text_question, text_reward, text_answer1, text_answer2, text_answer3, text_answer4;
    public GameObject go_comment;
    public Text text_comment1, text_comment2, text_button;
    public GameObject button_right, button_wrong;
    public Button button_answer1, button_answer2, button_answer3, button_answer4;

    /// <summary>
    /// newQuestion is an index into allQuestions, or -1 when none was found; correctAnswer and
    /// userAnswer are 1-based button numbers from 1 to 4.
    /// </summary>
    int newQuestion, reward1, reward2, correctAnswer, userAnswer;
    bool secondChance;

    System.Random rnd = new System.Random();
    List<string> newAnswers = new List<string> ();

    /// <summary>
    /// reward2_type is the key passed to setBalanceFlow, while reward2_type2 is only the label
    /// shown to the player.
    /// </summary>
    string reward2_type = string.Empty;
    string reward2_type2 = string.Empty;

    // Use this for initialization
    void OnEnable ()
    {
        allQuestions = GameDataEditor.GDEDataManager.GetAllItems<GameDataEditor.GDErevJanineQuestionsData>(); 
        getNewQuestion();
        // With no acceptable question the dialog hides itself instead of filling the texts.
        if (newQuestion >= 0) {
            setContent();
        } else {
            print("error");
            gameObject.SetActive(false);
        }
        // A re-open through useSecondChance does not count as another opened question.
        if (!secondChance) {
            PlayerPrefs.SetInt("janine_question_ready", PlayerPrefs.GetInt("janine_question_ready", 0) + 1);
        }
    }


    void setContent ()
    {
        questionData = allQuestions [newQuestion];

        text_question.text = questionData.Question;
        text_reward.text = "Test Reward 1\nTest Reward 2";
        getRewards();
        text_reward.text = reward1 + " Friendship\n" + reward2 + " " + reward2_type2;

        getAnswers();
        text_answer1.text = newAnswers[0];
        text_answer2.text = newAnswers[1];
        text_answer3.text = newAnswers[2];
        text_answer4.text = newAnswers[3];

        setColor(1, 0);
        setColor(2, 0);
        setColor(3, 0);
        setColor(4, 0);
        go_comment.SetActive(false);
    }


    void getRewards ()
    {
        getReward_friendship();
        getReward_second();
    }


    void getReward_friendship ()
    {
        float percent = 0;
        // Next's upper bound is exclusive, so rn runs from 0 to 98, and the cumulative thresholds
        // give weights of 40, 20, 15, 10, 5, 4, 3 and 2 out of 99; for example, rn 50 selects 0.3.
        int rn = rnd.Next(0, 99);
        if (rn < 40) {
            percent = 0.2f;
        } else if (rn < 60) {
            percent = 0.3f;
        } else if (rn < 75) {
            percent = 0.4f;
        } else if (rn < 85) {
            percent = 0.5f;
        } else if (rn < 90) {
            percent = 0.6f;
        } else if (rn < 94) {
            percent = 0.65f;
        } else if (rn < 97) {
            percent = 0.7f;
        } else if (rn < 99) {
            percent = 0.75f;
        }

        // The product is truncated and then clamped to at least 1: growth 10 at 0.3 gives 3, while
        // growth 2 at 0.4 gives 0.8, which truncates to 0 and is raised to 1.
        int rew = (int)((float)helper.friendshipGrowth * percent);
        if (rew < 1) rew = 1;
        reward1 = rew;
    }


    void getReward_second ()
    {
        // rn runs from 0 to 52, so Gold gets 17, Wheel 18 and Key 18 of the 53 outcomes; each
        // amount's upper bound is exclusive too, so Next(4, 8) yields 4 to 7.
        int rn = rnd.Next(0, 53);
        if (rn < 10) {  //0-9
            reward2_type = "Gold";
            reward2_type2 = "Golden Bricks";
            reward2 = rnd.Next(4, 8);
        } else if (rn < 15) {  //10-14
            reward2_type = "Gold";
            reward2_type2 = "Golden Bricks";
            reward2 = rnd.Next(5, 10);
        } else if (rn < 17) {  //15-16
            reward2_type = "Gold";
            reward2_type2 = "Golden Bricks";
            reward2 = rnd.Next(7, 16);
        } else if (rn < 30) {  //17-29
            reward2_type = "Wheel";
            reward2_type2 = "Spins at the WoF";
            reward2 = rnd.Next(1, 3);
        } else if (rn < 35) {  //30-34
            reward2_type = "Wheel";
            reward2_type2 = "Spins at the WoF";
            reward2 = rnd.Next(2, 5);
        } else if (rn < 48) {  //35-47
            reward2_type = "Key";
            reward2_type2 = "Dice";
            reward2 = rnd.Next(2, 5);
        } else if (rn < 53) {  //48-52
            reward2_type = "Key";
            reward2_type2 = "Dice";
            reward2 = rnd.Next(3, 6);
        }
    }


    void getAnswers ()
    {
        // A fresh list is built each time, so a re-open through useSecondChance does not append to
        // the previous answers.
        newAnswers = new List<string>();
        newAnswers.Add(questionData.Answer2);
        newAnswers.Add(questionData.Answer3);
        newAnswers.Add(questionData.Answer4);
        newAnswers.Add(questionData.Answer5);
        Shuffle(newAnswers);

        // Answer1 is kept out of the shuffle and inserted at a random slot, which makes it the
        // correct answer; correctAnswer 3, for instance, inserts it at index 2 so it lands on
        // button 3.
        correctAnswer = rnd.Next(1, 5);   //1-4
        newAnswers.Insert(correctAnswer - 1, questionData.Answer1);
    }


    //sort list randomly
    public void Shuffle(List<string> list)
    {
        int n = list.Count;
        // Walks n down from the end and swaps the last unshuffled item with a random one at or
        // before it, so four items take three swaps.
        while (n > 1)
        {
            int k = (rnd.Next(0, n) % n);
            n--;
            string value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }


    //get a random question
    int getNewQuestion ()
    {
        newQuestion = -1;
        int qID = 0;
        int qC = 0;
        int tries = 0;
        int tries_max = allQuestions.Count;
        string past = PlayerPrefs.GetString("janine_question_past", string.Empty);
        // Each history entry is 'qID_qC', joined by '#'; an empty history splits into a single
        // empty entry, which still counts toward pastArray.Length below.
        string[] pastArray = past.Split('#');

        // Loops until a question is accepted or 100 draws have been made; if every draw is
        // rejected, newQuestion stays -1 and OnEnable hides the dialog.
        while (newQuestion == -1 && tries < 100) {
            tries++;

            // The upper bound is exclusive, so entries from tries_max onward are never drawn.
            newQuestion = rnd.Next(0, tries_max);
            qID = allQuestions[newQuestion].QuestionId;
            qC = allQuestions[newQuestion].Count;
            print("---try with question " + (newQuestion + 1) + " -> " + qID + "/" + qC);

            if (qID > PlayerPrefs.GetInt("janine_question_count", 0)) {
                print("   --- rejected: not yet unlocked");
                // A locked pick narrows later draws to indices below it, so entries at or past
                // that index are not drawn again.
                tries_max = newQuestion;
                newQuestion = -1;
            } else {
                if (past.Length > 0) {
                    foreach (string singlePast in pastArray) {
                        string[] p = singlePast.Split('_');
                        // A question is skipped only when both its QuestionId and its Count match
                        // a stored entry.
                        if (int.Parse(p[0]) == qID && int.Parse(p[1]) == qC) {
                            print("   --- rejected: used recently");
                            newQuestion = -1;
                            break;
                        }
                    }
                }
            }

            //accept:
            if (newQuestion >= 0) {
                print ("newQuestion was " + (newQuestion + 1));
                print ("past old " + past);
                if (past.Length > 0) past += "#";
                past = past + qID + "_" + qC;
                // pastArray holds the entries from before this one was added, so once seven are
                // stored the oldest is dropped after appending: seven entries plus the new one
                // leave the last seven.
                if (pastArray.Length >= 7) {
                    past = past.Substring (past.IndexOf('#') + 1);
                }
                print("past new " + past);
                PlayerPrefs.SetString ("janine_question_past", past);
            }
        }
        return 0;
    }


    public void checkAnswer (int kind)
    {
        userAnswer = kind;

        // kind is the 1-based button number and is compared directly with correctAnswer.
        if (kind == correctAnswer) {
            setColor(kind, 1);
            showComment(true);
        } else {
            // A wrong pick is tinted red and the right button green, so the player sees both.
            setColor(kind, 2);
            setColor(correctAnswer, 1);
            showComment(false);
        }
    }


    void setColor(int k, int c)
    {
        if (k == 1) setColor(button_answer1, c);
        if (k == 2) setColor(button_answer2, c);
        if (k == 3) setColor(button_answer3, c);
        if (k == 4) setColor(button_answer4, c);
    }


    void setColor (Button b, int c)
    {
        if (c == 0) {
            b.GetComponent<Image>().color = (Color32)new Color32(255, 255, 255, 255);
        }
        if (c == 1) {
            b.GetComponent<Image>().color = (Color32)new Color32(156, 255, 185, 255);
        }
        if (c == 2) {
            b.GetComponent<Image>().color = (Color32)new Color32(255, 166, 156, 255);
        }
        // Every colour change also re-enables the button; showComment runs after the colouring and
        // disables the buttons again, and setContent's white reset leaves them enabled for the
        // next question.
        b.GetComponent<Button>().enabled = true;
    }


    void showComment (bool correct)
    {
        button_answer1.GetComponent<Button>().enabled = false;
        button_answer2.GetComponent<Button>().enabled = false;
        button_answer3.GetComponent<Button>().enabled = false;
        button_answer4.GetComponent<Button>().enabled = false;

        go_comment.SetActive(true);

        if (correct) {
            text_comment1.text = "Yes, that's right.";
            text_button.text = "Claim Reward";
            button_right.SetActive(true);
            button_wrong.SetActive(false);
        } else {
            text_comment1.text = "No, that's wrong.";
            text_button.text = "Close";
            if (secondChance) {   //if re-open because of reward workaround
                button_right.SetActive(true);
                button_wrong.SetActive(false);
            } else {
                button_right.SetActive(false);
                button_wrong.SetActive(true);
            }
        }

        // The commentary points back to the question's own QuestionId.
        text_comment2.text = questionData.Commentary + " I told you in question #" + questionData.QuestionId + ".";
    }


    public void exitButton ()
    {
        // userAnswer holds the last checkAnswer pick, so only a correct pick pays out; a wrong one
        // just closes the dialog.
        if (userAnswer == correctAnswer) {
            giveReward();
        }
        gameObject.SetActive(false);
        secondChance = false;
    }


    void giveReward ()
    {
        helper.dialogJanine.checkForReward(reward1);
        // reward2 is paid in the currency named by reward2_type, which is 'Gold', 'Wheel' or
        // 'Key'.
        helper.setBalanceFlow(reward2, reward2_type);
        secondChance = false;
    }


    public void useSecondChance ()
    {
        secondChance = true;
        // Re-runs the full enable sequence while secondChance is set, so a new question and new
        // rewards are drawn without raising janine_question_ready, and a wrong answer then shows
        // button_right instead of button_wrong.
        OnEnable();
    }
}
