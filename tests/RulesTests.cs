/*
 * Checks helpers that need no running game, apart from Say, which reads the stored language:
 * localized texts, name filtering, Cipher's inverse and a Base64 round trip.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void Say_gives_text_n_in_the_stored_language()
	{
		Play.Start();
		Assert.Equal("OK", Say.ShowSay(16));
		PlayerPrefs.SetString("language", "Rus");
		Assert.Equal("ОК", Say.ShowSay(16));
		Assert.Equal("Запас полон", Say.ShowSay(43));
	}

	[Fact]
	public void StringFilter_drops_banned_characters_caps_and_refuses_short_names()
	{
		// Spaces and punctuation are removed and the result is capped at 12 characters. "a$ b"
		// leaves two characters, which is too short, so an empty string comes back.
		Assert.Equal("abc", StringFilter.filter("a b!c", 12));
		Assert.Equal("abcdefghijkl", StringFilter.filter("abcdefghijklmnop", 12));
		Assert.Equal(string.Empty, StringFilter.filter("a$ b", 12));
	}

	[Fact]
	public void Cipher_UnCip_undoes_Cip()
	{
		Assert.Equal(7, Cipher.UnCip(Cipher.Cip(7)));
	}

	[Fact]
	public void ConvertTo_round_trips_a_name_whose_Base64_holds_a_slash()
	{
		// The characters are chosen so that standard Base64 would contain a slash.
		string encoded = ConvertTo.ToBase64("ÿÿ'ru'and");
		Assert.DoesNotContain("/", encoded);
		Assert.Equal("ÿÿ'ru'and", ConvertTo.FromBase64(encoded));
	}
}
