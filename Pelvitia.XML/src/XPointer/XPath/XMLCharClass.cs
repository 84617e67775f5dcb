/*
 * Classifies single UTF-16 chars into the character classes the XPath tokenizer needs for names,
 * numbers and gaps: letters (base or ideographic), combining marks, digits, extenders, whitespace
 * and legal document characters. Every test is a stateless static predicate over decimal code-unit
 * values, so each call judges one char on its own and none of the range tests here accepts a
 * surrogate half. XPathTokenizer calls isLetter to decide where a name may start and isWhiteSpace
 * to skip gaps, while continuation characters of a name are judged by the separate helper that
 * isNCNameChar hands the call to.
 */
namespace Pelvitia.XML.XPointer.XPath
{
	/// <summary> This Class is used for the parsing of Characters.</summary>
	public sealed class XMLCharClass
	{
		/// <summary>
		/// A char counts as a letter when either table accepts it: 'a' (97) passes isBaseChar,
		/// while '一' (19968) fails it and passes isIdeographic. The tokenizer pairs this test with
		/// '_' to decide whether a character may start a name.
		/// </summary>
		public static bool isLetter(char testChar)
		{
			return isBaseChar(testChar) || isIdeographic(testChar);
		}

		/// <summary>
		/// Tests membership in a fixed chain of inclusive ranges and single values of decimal code
		/// points, listed in ascending order and joined by short-circuit OR, so a low code point
		/// stops the chain early. Worked case: 'Z' is 90 and falls in 65..90, but '×' is 215, which
		/// lies between 192..214 and 216..246 and is rejected. '_' (95), ':' (58) and the ASCII
		/// digits 48..57 are in no range, which is why callers test '_' separately. The highest
		/// range ends at 55203, below every surrogate value.
		/// </summary>
		public static bool isBaseChar(char testChar)
		{
			return (
				(testChar >= 65 && testChar <= 90) ||(testChar >= 97 && testChar <= 122) ||(testChar >= 192 && testChar <= 214) ||(testChar >= 216
				 && testChar <= 246) ||(testChar >= 248 && testChar <= 255) ||(testChar >= 256 && testChar <= 305) ||(testChar >= 308 && testChar <= 318
				) ||(testChar >= 321 && testChar <= 328) ||(testChar >= 330 && testChar <= 382) ||(testChar >= 384 && testChar <= 451) ||(testChar >= 
				461 && testChar <= 496) ||(testChar >= 500 && testChar <= 501) ||(testChar >= 506 && testChar <= 535) ||(testChar >= 592 && testChar
				 <= 680) ||(testChar >= 699 && testChar <= 705) ||(testChar == 902) ||(testChar >= 904 && testChar <= 906) ||(testChar == 908) ||(testChar
				 >= 910 && testChar <= 929) ||(testChar >= 931 && testChar <= 974) ||(testChar >= 976 && testChar <= 982) ||(testChar == 986) ||(testChar
				 == 988) ||(testChar == 990) ||(testChar == 992) ||(testChar >= 994 && testChar <= 1011) ||(testChar >= 1025 && testChar <= 1036)
				 ||(testChar >= 1038 && testChar <= 1103) ||(testChar >= 1105 && testChar <= 1116) ||(testChar >= 1118 && testChar <= 1153) ||(testChar
				 >= 1168 && testChar <= 1220) ||(testChar >= 1223 && testChar <= 1224) ||(testChar >= 1227 && testChar <= 1228) ||(testChar >= 1232
				 && testChar <= 1259) ||(testChar >= 1262 && testChar <= 1269) ||(testChar >= 1272 && testChar <= 1273) ||(testChar >= 1329 && testChar
				 <= 1366) ||(testChar == 1369) ||(testChar >= 1377 && testChar <= 1414) ||(testChar >= 1488 && testChar <= 1514) ||(testChar >= 1520
				 && testChar <= 1522) ||(testChar >= 1569 && testChar <= 1594) ||(testChar >= 1601 && testChar <= 1610) ||(testChar >= 1649 && testChar
				 <= 1719) ||(testChar >= 1722 && testChar <= 1726) ||(testChar >= 1728 && testChar <= 1742) ||(testChar >= 1744 && testChar <= 1747)
				 ||(testChar == 1749) ||(testChar >= 1765 && testChar <= 1766) ||(testChar >= 2309 && testChar <= 2361) ||(testChar == 2365) ||(testChar
				 >= 2392 && testChar <= 2401) ||(testChar >= 2437 && testChar <= 2444) ||(testChar >= 2447 && testChar <= 2448) ||(testChar >= 2451
				 && testChar <= 2472) ||(testChar >= 2474 && testChar <= 2480) ||(testChar == 2482) ||(testChar >= 2486 && testChar <= 2489) ||(testChar
				 >= 2524 && testChar <= 2525) ||(testChar >= 2527 && testChar <= 2529) ||(testChar >= 2544 && testChar <= 2545) ||(testChar >= 2565
				 && testChar <= 2570) ||(testChar >= 2575 && testChar <= 2576) ||(testChar >= 2579 && testChar <= 2600) ||(testChar >= 2602 && testChar
				 <= 2608) ||(testChar >= 2610 && testChar <= 2611) ||(testChar >= 2613 && testChar <= 2614) ||(testChar >= 2616 && testChar <= 2617
				) ||(testChar >= 2649 && testChar <= 2652) ||(testChar == 2654) ||(testChar >= 2674 && testChar <= 2676) ||(testChar >= 2693 && testChar
				 <= 2699) ||(testChar == 2701) ||(testChar >= 2703 && testChar <= 2705) ||(testChar >= 2707 && testChar <= 2728) ||(testChar >= 2730
				 && testChar <= 2736) ||(testChar >= 2738 && testChar <= 2739) ||(testChar >= 2741 && testChar <= 2745) ||(testChar == 2749) ||(testChar
				 == 2784) ||(testChar >= 2821 && testChar <= 2828) ||(testChar >= 2831 && testChar <= 2832) ||(testChar >= 2835 && testChar <= 2856
				) ||(testChar >= 2858 && testChar <= 2864) ||(testChar >= 2866 && testChar <= 2867) ||(testChar >= 2870 && testChar <= 2873) ||(testChar
				 == 2877) ||(testChar >= 2908 && testChar <= 2909) ||(testChar >= 2911 && testChar <= 2913) ||(testChar >= 2949 && testChar <= 2954
				) ||(testChar >= 2958 && testChar <= 2960) ||(testChar >= 2962 && testChar <= 2965) ||(testChar >= 2969 && testChar <= 2970) ||(testChar
				 == 2972) ||(testChar >= 2974 && testChar <= 2975) ||(testChar >= 2979 && testChar <= 2980) ||(testChar >= 2984 && testChar <= 2986
				) ||(testChar >= 2990 && testChar <= 2997) ||(testChar >= 2999 && testChar <= 3001) ||(testChar >= 3077 && testChar <= 3084) ||(testChar
				 >= 3086 && testChar <= 3088) ||(testChar >= 3090 && testChar <= 3112) ||(testChar >= 3114 && testChar <= 3123) ||(testChar >= 3125
				 && testChar <= 3129) ||(testChar >= 3168 && testChar <= 3169) ||(testChar >= 3205 && testChar <= 3212) ||(testChar >= 3214 && testChar
				 <= 3216) ||(testChar >= 3218 && testChar <= 3240) ||(testChar >= 3242 && testChar <= 3251) ||(testChar >= 3253 && testChar <= 3257
				) ||(testChar == 3294) ||(testChar >= 3296 && testChar <= 3297) ||(testChar >= 3333 && testChar <= 3340) ||(testChar >= 3342 && testChar
				 <= 3344) ||(testChar >= 3346 && testChar <= 3368) ||(testChar >= 3370 && testChar <= 3385) ||(testChar >= 3424 && testChar <= 3425
				) ||(testChar >= 3585 && testChar <= 3630) ||(testChar == 3632) ||(testChar >= 3634 && testChar <= 3635) ||(testChar >= 3648 && testChar
				 <= 3653) ||(testChar >= 3713 && testChar <= 3714) ||(testChar == 3716) ||(testChar >= 3719 && testChar <= 3720) ||(testChar == 3722)
				 ||(testChar == 3725) ||(testChar >= 3732 && testChar <= 3735) ||(testChar >= 3737 && testChar <= 3743) ||(testChar >= 3745 && testChar
				 <= 3747) ||(testChar == 3749) ||(testChar == 3751) ||(testChar >= 3754 && testChar <= 3755) ||(testChar >= 3757 && testChar <= 3758
				) ||(testChar == 3760) ||(testChar >= 3762 && testChar <= 3763) ||(testChar == 3773) ||(testChar >= 3776 && testChar <= 3780) ||(testChar
				 >= 3904 && testChar <= 3911) ||(testChar >= 3913 && testChar <= 3945) ||(testChar >= 4256 && testChar <= 4293) ||(testChar >= 4304
				 && testChar <= 4342) ||(testChar == 4352) ||(testChar >= 4354 && testChar <= 4355) ||(testChar >= 4357 && testChar <= 4359) ||(testChar
				 == 4361) ||(testChar >= 4363 && testChar <= 4364) ||(testChar >= 4366 && testChar <= 4370) ||(testChar == 4412) ||(testChar == 4414
				) ||(testChar == 4416) ||(testChar == 4428) ||(testChar == 4430) ||(testChar == 4432) ||(testChar >= 4436 && testChar <= 4437) ||(testChar
				 == 4441) ||(testChar >= 4447 && testChar <= 4449) ||(testChar == 4451) ||(testChar == 4453) ||(testChar == 4455) ||(testChar == 4457
				) ||(testChar >= 4461 && testChar <= 4462) ||(testChar >= 4466 && testChar <= 4467) ||(testChar == 4469) ||(testChar == 4510) ||(testChar
				 == 4520) ||(testChar == 4523) ||(testChar >= 4526 && testChar <= 4527) ||(testChar >= 4535 && testChar <= 4536) ||(testChar == 4538
				) ||(testChar >= 4540 && testChar <= 4546) ||(testChar == 4587) ||(testChar == 4592) ||(testChar == 4601) ||(testChar >= 7680 && testChar
				 <= 7835) ||(testChar >= 7840 && testChar <= 7929) ||(testChar >= 7936 && testChar <= 7957) ||(testChar >= 7960 && testChar <= 7965
				) ||(testChar >= 7968 && testChar <= 8005) ||(testChar >= 8008 && testChar <= 8013) ||(testChar >= 8016 && testChar <= 8023) ||(testChar
				 == 8025) ||(testChar == 8027) ||(testChar == 8029) ||(testChar >= 8031 && testChar <= 8061) ||(testChar >= 8064 && testChar <= 8116
				) ||(testChar >= 8118 && testChar <= 8124) ||(testChar == 8126) ||(testChar >= 8130 && testChar <= 8132) ||(testChar >= 8134 && testChar
				 <= 8140) ||(testChar >= 8144 && testChar <= 8147) ||(testChar >= 8150 && testChar <= 8155) ||(testChar >= 8160 && testChar <= 8172
				) ||(testChar >= 8178 && testChar <= 8180) ||(testChar >= 8182 && testChar <= 8188) ||(testChar == 8486) ||(testChar >= 8490 && testChar
				 <= 8491) ||(testChar == 8494) ||(testChar >= 8576 && testChar <= 8578) ||(testChar >= 12353 && testChar <= 12436) ||(testChar >= 12449
				 && testChar <= 12538) ||(testChar >= 12549 && testChar <= 12588) ||(testChar >= 44032 && testChar <= 55203));
		}

		/// <summary>
		/// Accepts 19968..40869, the single value 12295 and 12321..12329. None of these values
		/// appear in isBaseChar, so isLetter's answer does not depend on which of the two tests
		/// matches first.
		/// </summary>
		public static bool isIdeographic(char testChar)
		{
			return (testChar >= 19968 && testChar <= 40869) ||(testChar == 12295) ||(testChar >= 12321 && testChar <= 12329);
		}

		/// <summary>
		/// Accepts marks that may follow a base character, such as 769 (U+0301), which lies in the
		/// first range 768..837. The ranges 1750..1756, 1757..1759 and 1760..1764 are adjacent and
		/// together cover 1750..1764 without a gap.
		/// </summary>
		public static bool isCombiningChar(char testChar)
		{
			return (
				(testChar >= 768 && testChar <= 837) ||(testChar >= 864 && testChar <= 865) ||(testChar >= 1155 && testChar <= 1158) ||(testChar 
				>= 1425 && testChar <= 1441) ||(testChar >= 1443 && testChar <= 1465) ||(testChar >= 1467 && testChar <= 1469) ||(testChar == 1471
				) ||(testChar >= 1473 && testChar <= 1474) ||(testChar == 1476) ||(testChar >= 1611 && testChar <= 1618) ||(testChar == 1648) ||
				(testChar >= 1750 && testChar <= 1756) ||(testChar >= 1757 && testChar <= 1759) ||(testChar >= 1760 && testChar <= 1764) ||(testChar
				 >= 1767 && testChar <= 1768) ||(testChar >= 1770 && testChar <= 1773) ||(testChar >= 2305 && testChar <= 2307) ||(testChar == 2364
				) ||(testChar >= 2366 && testChar <= 2380) ||(testChar == 2381) ||(testChar >= 2385 && testChar <= 2388) ||(testChar >= 2402 && testChar
				 <= 2403) ||(testChar >= 2433 && testChar <= 2435) ||(testChar == 2492) ||(testChar == 2494) ||(testChar == 2495) ||(testChar >= 2496
				 && testChar <= 2500) ||(testChar >= 2503 && testChar <= 2504) ||(testChar >= 2507 && testChar <= 2509) ||(testChar == 2519) ||(testChar
				 >= 2530 && testChar <= 2531) ||(testChar == 2562) ||(testChar == 2620) ||(testChar >= 2622 && testChar <= 2626) ||(testChar >= 2631 && testChar <= 2632)
				 ||(testChar >= 2635 && testChar <= 2637) ||(testChar >= 2672 && testChar <= 2673) ||(testChar >= 2689 && testChar <= 2691) ||(testChar
				 == 2748) ||(testChar >= 2750 && testChar <= 2757) ||(testChar >= 2759 && testChar <= 2761) ||(testChar >= 2763 && testChar <= 2765
				) ||(testChar >= 2817 && testChar <= 2819) ||(testChar == 2876) ||(testChar >= 2878 && testChar <= 2883) ||(testChar >= 2887 && testChar
				 <= 2888) ||(testChar >= 2891 && testChar <= 2893) ||(testChar >= 2902 && testChar <= 2903) ||(testChar >= 2946 && testChar <= 2947
				) ||(testChar >= 3006 && testChar <= 3010) ||(testChar >= 3014 && testChar <= 3016) ||(testChar >= 3018 && testChar <= 3021) ||(testChar
				 == 3031) ||(testChar >= 3073 && testChar <= 3075) ||(testChar >= 3134 && testChar <= 3140) ||(testChar >= 3142 && testChar <= 3144
				) ||(testChar >= 3146 && testChar <= 3149) ||(testChar >= 3157 && testChar <= 3158) ||(testChar >= 3202 && testChar <= 3203) ||(testChar
				 >= 3262 && testChar <= 3268) ||(testChar >= 3270 && testChar <= 3272) ||(testChar >= 3274 && testChar <= 3277) ||(testChar >= 3285
				 && testChar <= 3286) ||(testChar >= 3330 && testChar <= 3331) ||(testChar >= 3390 && testChar <= 3395) ||(testChar >= 3398 && testChar
				 <= 3400) ||(testChar >= 3402 && testChar <= 3405) ||(testChar == 3415) ||(testChar == 3633) ||(testChar >= 3636 && testChar <= 3642) ||(testChar >= 3655 && testChar <= 3662
				) ||(testChar == 3761) ||(testChar >= 3764 && testChar <= 3769) ||(testChar >= 3771 && testChar <= 3772) ||(testChar >= 3784 && testChar
				 <= 3789) ||(testChar >= 3864 && testChar <= 3865) ||(testChar == 3893) ||(testChar == 3895) ||(testChar == 3897) ||(testChar ==
				 3902) ||(testChar == 3903) ||(testChar >= 3953 && testChar <= 3972) ||(testChar >= 3974 && testChar <= 3979) ||(testChar >= 3984 && testChar
				 <= 3989) ||(testChar == 3991) ||(testChar >= 3993 && testChar <= 4013) ||(testChar >= 4017 && testChar <= 4023) ||(testChar == 4025
				) ||(testChar >= 8400 && testChar <= 8412) ||(testChar == 8417) ||(testChar >= 12330 && testChar <= 12335) ||(testChar == 12441) ||
				(testChar == 12442));
		}

		/// <summary>
		/// ASCII '0'..'9' (48..57) come first, followed by ranges at higher code points; '7' is 55
		/// and matches the first range. The tokenizer reads numbers with XPathTokenSet.isDigit, not
		/// with this method.
		/// </summary>
		public static bool isDigit(char testChar)
		{
			return (
				(testChar >= 48 && testChar <= 57) ||(testChar >= 1632 && testChar <= 1641) ||(testChar >= 1776 && testChar <= 1785) ||(testChar 
				>= 2406 && testChar <= 2415) ||(testChar >= 2534 && testChar <= 2543) ||(testChar >= 2662 && testChar <= 2671) ||(testChar >= 2790
				 && testChar <= 2799) ||(testChar >= 2918 && testChar <= 2927) ||(testChar >= 3047 && testChar <= 3055) ||(testChar >= 3174 && testChar
				 <= 3183) ||(testChar >= 3302 && testChar <= 3311) ||(testChar >= 3430 && testChar <= 3439) ||(testChar >= 3664 && testChar <= 3673
				) ||(testChar >= 3792 && testChar <= 3801) ||(testChar >= 3872 && testChar <= 3881));
		}

		public static bool isExtender(char testChar)
		{
			// The eight listed characters break out of the switch to the final return true; every
			// other char goes to the default branch and is accepted only if it lies in
			// 12337..12341, 12445..12446 or 12540..12542.
			switch (testChar)
			{
				case '\u00B7':
				case 'ː':
				case 'ˑ':
				case '\u0387':
				case 'ـ':
				case 'ๆ':
				case 'ໆ':
				case '々':
					break;
				default:
					return (
						(testChar >= 12337 && testChar <= 12341) ||(testChar >= 12445 && testChar <= 12446) ||(testChar >= 12540 && testChar <= 12542
						));
			}
			// Reached only through the break shared by the listed cases.
			return true;
		}

		/// <summary>
		/// Only the four ASCII characters tab, line feed, carriage return and space count. A
		/// no-break space or any other Unicode space returns false, so the tokenizer treats it as
		/// an ordinary character and not as a gap between tokens.
		/// </summary>
		public static bool isWhiteSpace(char testChar)
		{
			return ('\t' == testChar || '\n' == testChar || '\r' == testChar || ' ' == testChar);
		}

		/// <summary>
		/// Scanning a string against CharToken.
		/// </summary>
		/// <param name="testChar"> a character to be scanned
		/// </param>
		public static bool isChar(char testChar)
		{
			return
				(
					('\t' == testChar) ||
					('\n' == testChar) ||
					('\r' == testChar) ||
					(testChar >= ' ' && testChar <= '\ud7ff') ||
					(testChar >= '\ue000' && testChar <= '\ufffd')
				);
		}

		/// <summary>
		/// Hands the test to the shared helper; XPathTokenizer.isNCNameChar calls the same helper,
		/// so both answer alike unless a subclass overrides the tokenizer's virtual copy.
		/// </summary>
		public static bool isNCNameChar(char testChar)
		{
			return Pelvitia.XML.XBase.Resolver.Helper.Utils.isNCNameChar(testChar);
		}
	}
}
