/*
 * Small helpers of the maker's framework.
 */
public static class PririToUtils
{
	/// <summary>
	/// table[index]; past the end of the table the values go on growing by the table's last step.
	/// </summary>
	public static decimal ExtendIntegerTable(int[] table, int index)
	{
		if (index < 0)
		{
			index = 0;
		}
		if (index < table.Length)
		{
			return table[index];
		}
		int last = table.Length - 1;
		decimal step = last > 0 ? (decimal)table[last] - table[last - 1] : 0m;
		return table[last] + step * (index - last);
	}
}
