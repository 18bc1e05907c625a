/*
 * Carries registration data; the constructor sets mail and Password, leaving InviteCode for the
 * caller.
 */
namespace pact
{
    public class RegDat
    {
        public string mail;
        public string Password;
        public string InviteCode;
        public RegDat(string mail, string pas)
        {
            this.mail = mail;
            Password = pas;
        }
    }
}
