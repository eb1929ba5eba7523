/*
 * A single loan card asset, loaded lazily from Resources as LoanCard. Unity's object check reloads
 * it if the cached object was destroyed.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Cards/Loan (SINGLETON!)", fileName = "LoanCard")]
public class LoanCard : ConstanHeldCard
{
    static LoanCard _instance;
    public static LoanCard Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = Resources.Load<LoanCard>("LoanCard");
            }
            return _instance;
        }
    }
}
