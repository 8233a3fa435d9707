/*
 * Breaks a bill amount into the notes a customer hands over, then passes that list and the amount
 * to the GameManager. The breakdown is greedy over the denominations, largest first.
 * GetCustomerCash can swap the smallest note for the next larger one when shouldReturn is true.
 * giveMoneyToComputer passes false, so the notes add up to the bill, dropping any part below 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class RecieveCurrenceyFromCustomer : MonoBehaviour {

    //===============================Managers
    [Header("Managers")]
    public GameManager gameManager;


    //===============================Other Varialbles
    [Header("Other Varialbles")]
    public List<double> cashGivenByCustomer;
    public List<float> currencyNotes;
    public int totalAmountCurrency;
    public RecieveCurrenceyFromCustomer()
    {
       cashGivenByCustomer = new List<double>();
       // The greedy loop in CurrencyBreakDownList relies on this largest-first order.
       currencyNotes = new List<float> { 100, 50, 20, 10, 5, 2, 1 };
    }
    public void giveMoneyToComputer(int totalAmount)
    {
        totalAmountCurrency = totalAmount;
        GetCustomerCash(totalAmountCurrency, 0, false);
        gameManager.giveBreakAmountToCashier(cashGivenByCustomer, totalAmountCurrency);

    }

    private void GetCustomerCash(float bill, int currentCurrency, bool shouldReturn)
    {
        // A new list replaces the field on each call.
        cashGivenByCustomer = CurrencyBreakDownList(bill, currencyNotes);
        if (shouldReturn)
        {
            // The last entry is the smallest note. For example, bill 7 gives [5, 2], and the 2 is
            // replaced by 5 to give [5, 5], which totals 10.
            var ChangeToReturnAmount = cashGivenByCustomer[cashGivenByCustomer.Count - 1];
            var greaterCurrencyNoteAmount = FindImediateGreater(ChangeToReturnAmount, currencyNotes);
            cashGivenByCustomer.RemoveAt(cashGivenByCustomer.Count - 1);
            cashGivenByCustomer.Add(greaterCurrencyNoteAmount);
        }

    }
    double GetSum(List<double> list)
    {
        double sum = 0;
        for (int i = 0; i < list.Count; i++)
        {
            sum += list[i];
        }
        return sum;
    }
    public List<double> CurrencyBreakDownList(float bill, List<float> currency)
    {
        float givenamount = bill;
        List<double> currencyBreakdown = new List<double>();
        currencyBreakdown.Clear();
        for (int i = 0; i < currency.Count; i++)
        {
            // A value of 1 or more means at least one note of this size fits into what is left.
            float curr1 = (float)Math.Round(givenamount / currency[i], 2, MidpointRounding.ToEven);
            float remamount = (float)Math.Round(givenamount % currency[i], 2, MidpointRounding.ToEven);
            float quotient;
            if (curr1 >= 1)
            {
                // This is the whole number of notes. Trace for 178: one 100 leaves 78, one 50
                // leaves 28, one 20 leaves 8, 10 is skipped, one 5 leaves 3, one 2 leaves 1, and
                // one 1 leaves 0.
                quotient = (float)Math.Round((givenamount - remamount) / currency[i], 2, MidpointRounding.ToEven);
                for (int j = 0; j < quotient; j++)
                {
                    currencyBreakdown.Add(Math.Round(currency[i], 2, MidpointRounding.ToEven));
                }
                // What is left carries on to the next smaller note. Amounts below 1 never reach
                // the threshold, so they are dropped, and a bill under 1 yields an empty list.
                givenamount = (float)Math.Round(givenamount - (quotient * currency[i]), 2, MidpointRounding.ToEven);
            }
        }
        return currencyBreakdown;
    }
    /// <summary>
    /// Scans from the smallest denomination upward and returns the first one above the amount. For
    /// example, 2 returns 5. It returns 0 when none is larger, as for 100 or more.
    /// </summary>
    double FindImediateGreater(double amount, List<float> arr)
    {
        for (int i = arr.Count - 1; i >= 0; i--)
        {
            if (arr[i] > amount)
                return arr[i];
        }
        return 0;
    }

}
