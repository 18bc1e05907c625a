/*
 * Holds a mail and pasmd5 pair with no behaviour.
 */
namespace pact
{
    public class Tel取手机号
    {
        public string mail;
        public string pasmd5;
    }
}
