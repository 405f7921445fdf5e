/*
 * Declares an empty contact type that address-book lookups return.
 */
namespace SolvaVo.App.FreeSMS
{
    class Contact
    {
    }
}
