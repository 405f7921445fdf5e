/*
 * Holds an account's usage figures: used and maximum amounts, their unit, and the account's user
 * name.
 */
namespace SolvaVo.App.FreeSMS
{
    enum AccountStatisticsType
    {
        Bytes
    }

    class AccountStatistics
    {
        public AccountStatisticsType ServerType;
        public int Max;
        public int Used;
        public string UserName;
    }
}
