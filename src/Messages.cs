/// <summary>
/// The English texts of the common messages; each field's name is its key in the language files.
/// </summary>
public class Messages
{
    public static string ok = "OK";
    public static string yes = "Yes";
    public static string no = "No";
    public static string later = "Later";
    public static string resume = "Resume";
    public static string share = "Share";
    public static string wow_panda = "Wow! What a score! Share it with your friends?";
    public static string congratulation = "Congratulations!";
}
