using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The secretary's speech bubble on the home screen, and the first names the events give to
/// their citizens.
/// </summary>
public class QuoteManager : MonoBehaviour
{
    public Text text_quote;

    public string[] quotes = {
        "Sir, the city is growing every day.",
        "Mayor, the citizens want a higher tower.",
        "Sir, don't forget to upgrade our floors.",
        "Mayor, the birds are back on the roof.",
        "Sir, a good mayor never sleeps."
    };

    public string[] names_male = { "Tom", "Paul", "Jack", "Leo", "Max", "Ben", "Sam", "Noah" };
    public string[] names_female = { "Anna", "Emma", "Lily", "Mia", "Lea", "Sara", "Julia", "Nora" };

    private System.Random rnd = new System.Random();

    public void showRandomQuote()
    {
        if (quotes.Length == 0)
        {
            return;
        }
        text_quote.text = quotes[rnd.Next(0, quotes.Length)];
    }
}
