/*
 * An idle clicker game: a click adds the per-click value times the multiplier, and Update credits
 * the per-second income once each full second has passed. Buying slot 0 doubles the click value,
 * while buying any other slot raises the income per second, and each purchase reprices that slot
 * through NvPrix. Restart adds a bonus taken from the square root of all current prices to the
 * multiplier, then resets prices, total and income. Every gain passes through isTotalMaxed, which
 * quits the application when the total would reach int.MaxValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class Idle_game : MonoBehaviour
{
    public Text textTotal;
    public Text textTotalParSec;
    public Text textPerClick;
    public Text textMultiplicateur;
    public Text textAddMultiplicateur;
    public Text[] prixs;

    private int montantTotal = 0;
    private int montantParSec = 0;

    /// <summary>
    /// Slot 0 is the per-click gain and the other slots build up per-second income, while
    /// baseValBtn holds the fixed amount each purchase adds.
    /// </summary>
    private int[] tblValBtn = new int[] { 1, 1, 2, 4, 8, 16, 32, 64, 128, 256 };
    private int[] baseValBtn = new int[] { 1, 1, 2, 4, 8, 16, 32, 64, 128, 256 };
    private int[] prixUpgrade = new int[] { 1, 1, 2, 4, 8, 16, 32, 64, 128, 256 };

    private int multiplicateur = 1;
    private int addMultiplicateur = 0;
    private float tempsAvUpdtMontant = 1;
    private float reducPourcent = 0.025f;
    private float multiplicateurPourcent = 0.01f;

    private float timeSinceLastMoneyParSec = 0;
    private float timeSinceLastClick = 0;

    private int maxIntValue = int.MaxValue;

    /// <summary>
    /// Clicks 0.08 seconds apart or closer are ignored.
    /// </summary>
    private float deltaLimitAutoClick = 0.08f;

    void Start()
    {
        updatePrix();
    }

    void Update()
    {
        addParSecToTotal();
        CalculAddMultiplicateur();

        textTotal.text = montantTotal.ToString();
        textTotalParSec.text = montantParSec.ToString();
        textPerClick.text = tblValBtn[0].ToString();
        textMultiplicateur.text = multiplicateur.ToString();
        textAddMultiplicateur.text = addMultiplicateur.ToString();

        timeSinceLastMoneyParSec += Time.deltaTime;
        timeSinceLastClick += Time.deltaTime;

    }

    private void updatePrix()
    {
        // Fresh arrays drop every level bought so far, and the loop then rebuilds all prices from
        // these values, so the literal prices are never shown.
        tblValBtn = new int[] { 1, 1, 2, 4, 8, 16, 32, 64, 128, 256 };
        prixUpgrade = new int[] { 1, 1, 2, 4, 8, 16, 32, 64, 128, 256 };
        for (int i = 0; i < prixUpgrade.Length; i++) {
            NvPrix(i);
        }
    }

    private void addParSecToTotal()
    {
        if (timeSinceLastMoneyParSec >= tempsAvUpdtMontant)
        {
            // With 10 per second and a multiplier of 3, ceil(10 * 1) * 3 = 30 is added, computed
            // as long and capped at int.MaxValue before the cast.
            int ajout = (int)System.Math.Min((long)Mathf.Ceil(montantParSec * tempsAvUpdtMontant) * multiplicateur, maxIntValue);
            if (!isTotalMaxed(ajout))
                montantTotal += ajout;
            // Resetting to zero drops any time past the second instead of carrying it over.
            timeSinceLastMoneyParSec = 0;
        }
    }

    public void AddAutoMoney(int numBouton)
    {
        int addMoney = baseValBtn[numBouton]; // argent que rapporte l'upgrade
        int prix = prixUpgrade[numBouton]; // prix de l'upgrade
        if(montantTotal >= prix)
        {
            montantTotal -= prix;
            if(numBouton > 0)
            {
                // Slot 3 goes from 4 to 8, and the income per second rises by 4.
                tblValBtn[numBouton] += addMoney;
                montantParSec += addMoney;
            }
            else
            {
                // The click value doubles each time, going 1, 2, 4.
                tblValBtn[numBouton] += tblValBtn[numBouton];
            }
            NvPrix(numBouton);
        }
    }

    private void AddMultiplicateur()
    {
        CalculAddMultiplicateur();
        multiplicateur += addMultiplicateur;
    }

    public void Restart()
    {
        // This must come before updatePrix, because the bonus is computed from the prices before
        // they are reset.
        AddMultiplicateur();
        updatePrix();
        montantTotal = 0;
        montantParSec = 0;
        addMultiplicateur = 0;
    }

    public void WhenClick()
    {
        if (timeSinceLastClick > deltaLimitAutoClick)
        {
            int ajout = (int)System.Math.Min((long)tblValBtn[0] * multiplicateur, maxIntValue);
            if (!isTotalMaxed(ajout))
                montantTotal += ajout;
            timeSinceLastClick = 0;
        }
    }

    private void NvPrix(int i)
    {
        int basePrix;
        int red;
        int prixParUnite;
        if(i > 0)
        {
            basePrix = tblValBtn[i] * 4;
            // For slot 9 at 256: the base is 1024, the reduction is int(1024 * 0.225) = 230, the
            // price is 794, and 794 / 256 gives 3 per unit.
            red = (int)(basePrix * reducPourcent*i);
            prixUpgrade[i] = basePrix - red;
            prixParUnite = prixUpgrade[i] / baseValBtn[i];
            prixs[i].text = prixUpgrade[i].ToString() + " - (" + prixParUnite.ToString() + "/u)";
        }
        else
        {
            // The price is the click value squared, so a value of 4 costs 16.
            prixUpgrade[i] = (int)System.Math.Min((long)tblValBtn[i] * tblValBtn[i], maxIntValue);
            prixParUnite = prixUpgrade[i] / baseValBtn[i];
            prixs[i].text = prixUpgrade[i].ToString() + " - (" + prixParUnite.ToString() + "/u)";
        }
    }

    private long PrixTotal()
    {
        long total = 0;
        foreach(int prix in prixUpgrade)
        {
            total += prix;
        }
        return total;
    }

    private void CalculAddMultiplicateur()
    {
        float rac = Mathf.Sqrt(PrixTotal()); // racine du total
        // Prices summing to 10000 give a square root of 100, and 100 * 0.01 adds 1 to the
        // multiplier.
        addMultiplicateur = (int)(rac * multiplicateurPourcent);
    }


    private bool isTotalMaxed(int added)
    {
        // This is true when the gain would bring the total to int.MaxValue or beyond, and a
        // negative total also quits the application.
        bool isMax = (maxIntValue - montantTotal) <= added;
        if (isMax || montantTotal < 0)
        {
            Application.Quit();
        }
        return isMax;
    }

}
