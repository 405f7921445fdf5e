/*
 * Declares an empty type for the sent-message history entries that providers return.
 */
namespace SolvaVo.App.FreeSMS
{
    class SentHistory
    {
    }
}
