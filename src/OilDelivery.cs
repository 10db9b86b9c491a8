using System;
using System.Text;

/// <summary>
/// Reads an oil-delivery reward sent by the server: the reward's digits XOR-ed with the
/// delivery code, in Base64.
/// </summary>
public static class OilDelivery
{
	public static int Decrypt(string encrypted, string key)
	{
		if (string.IsNullOrEmpty(encrypted) || string.IsNullOrEmpty(key))
		{
			return 0;
		}

		byte[] data;
		try
		{
			data = Convert.FromBase64String(encrypted);
		}
		catch (FormatException)
		{
			return 0;
		}

		byte[] keyBytes = Encoding.UTF8.GetBytes(key);
		for (int i = 0; i < data.Length; i++)
		{
			data[i] = (byte)(data[i] ^ keyBytes[i % keyBytes.Length]);
		}

		int reward;
		if (!int.TryParse(Encoding.UTF8.GetString(data), out reward))
		{
			return 0;
		}
		return reward;
	}
}
