/*
 * Carries one named script argument with its position, value and data type as plain properties.
 */
namespace BeldeLix.Console.Comm
{
    public class ScriptArgument
    {
        public ScriptArgument()
        {
            
        }
        public string argument_name { get; set; }
        public int argument_position { get; set; }
        public string argument_value { get; set; }
        public string data_type { get; set; }
    }
}
