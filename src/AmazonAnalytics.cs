/*
 * The Amazon analytics tracker. The game keeps a slot for it but never creates or adds one.
 */
public class AmazonAnalytics : Tracker
{
}
