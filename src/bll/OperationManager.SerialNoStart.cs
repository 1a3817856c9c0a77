using System;

namespace ralmevik.mes.bll
{
    public partial class OperationManager
    {
        #region 生成流水号起始和终止号
        /// <summary>
        /// 生成流水号起始和终止号
        /// </summary>
        /// <returns></returns>
        public string GetSerialNoStart(string currID)
        {
            // newID starts empty and is returned as is whenever no branch assigns it. In the
            // two-digit branch, a prefix outside 0-9 and the listed letters (for example
            // lowercase, I, O or punctuation) matches none of the outer conditions, so "" comes
            // back. The final else of the Z block also sets "". An empty result therefore means no
            // following code was produced.
            string newID = "";


            // currID must be non-null and at least four characters long. A null currID throws
            // NullReferenceException at this first Substring call. A shorter string throws
            // ArgumentOutOfRangeException here or in the next three calls, before any branch runs.
            // Characters after the fourth are never read, so "5123XYZ" is handled exactly like
            // "5123".
            string prefix = currID.Substring(0, 1);//百位
            // The second character only matters in the two-digit branch. There it forms, together
            // with prefix, the two-character head that is either copied back unchanged (tail below
            // 99) or replaced by the next head in the tables.
            string letter = currID.Substring(1, 1);//十位
            // lastTwo is parsed only in the two-digit branch. In the three-digit branch it goes
            // unused, because lastThree already covers the same two characters.
            string lastTwo = currID.Substring(2, 2);//个位
            // lastThree overlaps letter and lastTwo. For "5123" it is "123"; for "0A05" it is
            // "A05". Whether IsNumber accepts this text is the single switch between a
            // one-character head with three tail digits and a two-character head with two tail
            // digits.
            string lastThree = currID.Substring(1, 3);
            // The three-digit test comes first, so any code whose last three characters IsNumber
            // accepts is treated as a one-character head, even when that head is a letter. For
            // example, "A123" steps to "A124" here if "123" passes. Control drops to the two-digit
            // branch only when IsNumber returns false, and that branch then needs digits in the
            // last two places.
            if (IsNumber(lastThree))//首位数字，后面2位数字
            {
                // Same text as lastThree, parsed again. If IsNumber accepts text that Convert.ToInt32
                // cannot parse, this throws FormatException.
                int tailValue = Convert.ToInt32(currID.Substring(1, 3));
                // 999 is the largest value three digits hold. Tails from 0 through 998 are
                // incremented in place, and 999 rolls over to the next head. Trace: "0998" gives
                // 998, which is below 999, so the result is "0999". A following call with "0999"
                // reads 999, takes the else branch and returns "1000".
                if (tailValue < 999)
                {
                    // tailValue is at most 998 before this step, so the sum is at most 999. It
                    // never needs a fourth digit, and the code keeps four characters.
                    tailValue = tailValue + 1;
                    // The "000" format pads back to exactly three digits, keeping leading zeros
                    // that the integer dropped. With prefix "7" and tail 41, the value becomes 42,
                    // formats as "042", and the code is "7042". The head character is reused
                    // untouched, so a letter head such as "K" stays in front: "K041" becomes
                    // "K042".
                    newID = prefix + tailValue.ToString("000");
                }
                else
                {
                    if (prefix == "0")//数字0开头
                        newID = "1000";
                    else if (prefix == "1")//数字1开头
                        newID = "2000";
                    else if (prefix == "2")//数字2开头
                        newID = "3000";
                    else if (prefix == "3")//数字3开头
                        newID = "4000";
                    else if (prefix == "4")//数字4开头
                        newID = "5000";
                    else if (prefix == "5")//数字5开头
                        newID = "6000";
                    else if (prefix == "6")//数字6开头
                        newID = "7000";
                    else if (prefix == "7")//数字7开头
                        newID = "8000";
                    else if (prefix == "8")//数字8开头
                        newID = "9000";
                    else if (prefix == "9")//数字9开头
                        newID = "A000";
                    else if (prefix == "A")//字母A开头
                        newID = "B000";
                    else if (prefix == "B")//字母B开头
                        newID = "C000";
                    else if (prefix == "C")//字母C开头
                        newID = "D000";
                    else if (prefix == "D")//字母D开头
                        newID = "E000";
                    else if (prefix == "E")//字母E开头
                        newID = "F000";
                    else if (prefix == "F")//字母F开头
                        newID = "G000";
                    else if (prefix == "G")//字母G开头
                        newID = "H000";
                    else if (prefix == "H")//字母H开头
                        newID = "J000";
                    else if (prefix == "J")//字母J开头
                        newID = "K000";
                    else if (prefix == "K")//字母K开头
                        newID = "L000";
                    else if (prefix == "L")//字母L开头
                        newID = "M000";
                    else if (prefix == "M")//字母M开头
                        newID = "N000";
                    else if (prefix == "N")//字母N开头
                        newID = "P000";
                    else if (prefix == "P")//字母P开头
                        newID = "Q000";
                    else if (prefix == "Q")//字母Q开头
                        newID = "R000";
                    else if (prefix == "R")//字母R开头
                        newID = "S000";
                    else if (prefix == "S")//字母S开头
                        newID = "T000";
                    else if (prefix == "T")//字母T开头
                        newID = "U000";
                    else if (prefix == "U")//字母U开头
                        newID = "V000";
                    else if (prefix == "V")//字母V开头
                        newID = "W000";
                    else if (prefix == "W")//字母W开头
                        newID = "X000";
                    else if (prefix == "X")//字母X开头
                        newID = "Y000";
                    else if (prefix == "Y")//字母Y开头
                        newID = "Z000";
                    else
                        newID = "0A00";
                }
            }
            else//首位字母 后面2位数字
            {
                // Convert.ToInt32 runs here without a prior check, so the third and fourth
                // characters must parse as an integer. Otherwise FormatException leaves the method
                // and no code is returned. For two digits the value lies from 0 to 99, and the
                // comparison below splits that range.
                int tailValue = Convert.ToInt32(lastTwo);
                // Two-digit tails 00 through 98 are incremented with the head kept. 99 is the
                // largest value two digits hold, and it sends control to the tables below, which
                // zero the tail and advance the head.
                if (tailValue < 99)
                {
                    // tailValue is at most 98 before this step, so the new value is at most 99 and
                    // still fits two digits.
                    tailValue = tailValue + 1;
                    // Both head characters are copied back as read, and the "00" format restores a
                    // leading zero. "3K07" gives 7, then 8, then "08", so the result is "3K08";
                    // "3K09" becomes "3K10". The head is not checked against the tables here, so
                    // any two head characters are carried forward unchanged while the tail is
                    // below 99.
                    newID = prefix + letter + tailValue.ToString("00");
                }
                else
                {
                    if (prefix == "0")
                    {
                        // Prefix 0 opens the two-character range that "Z999" leads into through
                        // "0A00". Each letter covers the 100 tails 00 to 99 before moving on. So
                        // "0A99" becomes "0B00", "0H99" becomes "0J00", and "0N99" becomes "0P00".
                        // The final else handles Z and returns "1A00", which continues in the
                        // prefix 1 block on the next rollover.
                        if (letter == "A")//字母A开头
                            newID = "0B00";
                        else if (letter == "B")//字母B开头
                            newID = "0C00";
                        else if (letter == "C")//字母C开头
                            newID = "0D00";
                        else if (letter == "D")//字母D开头
                            newID = "0E00";
                        else if (letter == "E")//字母E开头
                            newID = "0F00";
                        else if (letter == "F")//字母F开头
                            newID = "0G00";
                        else if (letter == "G")//字母G开头
                            newID = "0H00";
                        else if (letter == "H")//字母H开头
                            newID = "0J00";
                        else if (letter == "J")//字母J开头
                            newID = "0K00";
                        else if (letter == "K")//字母K开头
                            newID = "0L00";
                        else if (letter == "L")//字母L开头
                            newID = "0M00";
                        else if (letter == "M")//字母M开头
                            newID = "0N00";
                        else if (letter == "N")//字母N开头
                            newID = "0P00";
                        else if (letter == "P")//字母P开头
                            newID = "0Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "0R00";
                        else if (letter == "R")//字母R开头
                            newID = "0S00";
                        else if (letter == "S")//字母S开头
                            newID = "0T00";
                        else if (letter == "T")//字母T开头
                            newID = "0U00";
                        else if (letter == "U")//字母U开头
                            newID = "0V00";
                        else if (letter == "V")//字母V开头
                            newID = "0W00";
                        else if (letter == "W")//字母W开头
                            newID = "0X00";
                        else if (letter == "X")//字母X开头
                            newID = "0Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "0Z00";
                        else
                            newID = "1A00";
                    }
                    else if (prefix == "1")
                    {
                        // With prefix 1 the letter steps the same way, for example "1M99" to
                        // "1N00" and "1N99" to "1P00". Twenty-four letters, each with 100 tails,
                        // give 2400 codes from 1A00 to 1Z99. Then "1Z99" reaches the else and
                        // returns "2A00".
                        if (letter == "A")//字母A开头
                            newID = "1B00";
                        else if (letter == "B")//字母B开头
                            newID = "1C00";
                        else if (letter == "C")//字母C开头
                            newID = "1D00";
                        else if (letter == "D")//字母D开头
                            newID = "1E00";
                        else if (letter == "E")//字母E开头
                            newID = "1F00";
                        else if (letter == "F")//字母F开头
                            newID = "1G00";
                        else if (letter == "G")//字母G开头
                            newID = "1H00";
                        else if (letter == "H")//字母H开头
                            newID = "1J00";
                        else if (letter == "J")//字母J开头
                            newID = "1K00";
                        else if (letter == "K")//字母K开头
                            newID = "1L00";
                        else if (letter == "L")//字母L开头
                            newID = "1M00";
                        else if (letter == "M")//字母M开头
                            newID = "1N00";
                        else if (letter == "N")//字母N开头
                            newID = "1P00";
                        else if (letter == "P")//字母P开头
                            newID = "1Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "1R00";
                        else if (letter == "R")//字母R开头
                            newID = "1S00";
                        else if (letter == "S")//字母S开头
                            newID = "1T00";
                        else if (letter == "T")//字母T开头
                            newID = "1U00";
                        else if (letter == "U")//字母U开头
                            newID = "1V00";
                        else if (letter == "V")//字母V开头
                            newID = "1W00";
                        else if (letter == "W")//字母W开头
                            newID = "1X00";
                        else if (letter == "X")//字母X开头
                            newID = "1Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "1Z00";
                        else
                            newID = "2A00";
                    }
                    else if (prefix == "2")
                    {
                        // Prefix 2 codes share their first character with 2000-2999 from the
                        // three-digit branch. They do not clash, because here the second character
                        // is a letter: "2C45" and "2045" are different codes reached by different
                        // branches. Rolling over, "2C99" gives "2D00" and "2Z99" gives "3A00".
                        if (letter == "A")//字母A开头
                            newID = "2B00";
                        else if (letter == "B")//字母B开头
                            newID = "2C00";
                        else if (letter == "C")//字母C开头
                            newID = "2D00";
                        else if (letter == "D")//字母D开头
                            newID = "2E00";
                        else if (letter == "E")//字母E开头
                            newID = "2F00";
                        else if (letter == "F")//字母F开头
                            newID = "2G00";
                        else if (letter == "G")//字母G开头
                            newID = "2H00";
                        else if (letter == "H")//字母H开头
                            newID = "2J00";
                        else if (letter == "J")//字母J开头
                            newID = "2K00";
                        else if (letter == "K")//字母K开头
                            newID = "2L00";
                        else if (letter == "L")//字母L开头
                            newID = "2M00";
                        else if (letter == "M")//字母M开头
                            newID = "2N00";
                        else if (letter == "N")//字母N开头
                            newID = "2P00";
                        else if (letter == "P")//字母P开头
                            newID = "2Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "2R00";
                        else if (letter == "R")//字母R开头
                            newID = "2S00";
                        else if (letter == "S")//字母S开头
                            newID = "2T00";
                        else if (letter == "T")//字母T开头
                            newID = "2U00";
                        else if (letter == "U")//字母U开头
                            newID = "2V00";
                        else if (letter == "V")//字母V开头
                            newID = "2W00";
                        else if (letter == "W")//字母W开头
                            newID = "2X00";
                        else if (letter == "X")//字母X开头
                            newID = "2Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "2Z00";
                        else
                            newID = "3A00";
                    }
                    else if (prefix == "3")
                    {
                        // A code with prefix 3 reaches this chain only when its tail is 99;
                        // smaller tails were incremented above. "3Y99" becomes "3Z00", the last
                        // letter for this prefix. The next rollover, "3Z99", hits the else and
                        // returns "4A00".
                        if (letter == "A")//字母A开头
                            newID = "3B00";
                        else if (letter == "B")//字母B开头
                            newID = "3C00";
                        else if (letter == "C")//字母C开头
                            newID = "3D00";
                        else if (letter == "D")//字母D开头
                            newID = "3E00";
                        else if (letter == "E")//字母E开头
                            newID = "3F00";
                        else if (letter == "F")//字母F开头
                            newID = "3G00";
                        else if (letter == "G")//字母G开头
                            newID = "3H00";
                        else if (letter == "H")//字母H开头
                            newID = "3J00";
                        else if (letter == "J")//字母J开头
                            newID = "3K00";
                        else if (letter == "K")//字母K开头
                            newID = "3L00";
                        else if (letter == "L")//字母L开头
                            newID = "3M00";
                        else if (letter == "M")//字母M开头
                            newID = "3N00";
                        else if (letter == "N")//字母N开头
                            newID = "3P00";
                        else if (letter == "P")//字母P开头
                            newID = "3Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "3R00";
                        else if (letter == "R")//字母R开头
                            newID = "3S00";
                        else if (letter == "S")//字母S开头
                            newID = "3T00";
                        else if (letter == "T")//字母T开头
                            newID = "3U00";
                        else if (letter == "U")//字母U开头
                            newID = "3V00";
                        else if (letter == "V")//字母V开头
                            newID = "3W00";
                        else if (letter == "W")//字母W开头
                            newID = "3X00";
                        else if (letter == "X")//字母X开头
                            newID = "3Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "3Z00";
                        else
                            newID = "4A00";
                    }
                    else if (prefix == "4")
                    {
                        // The string comparisons use ordinal, case-sensitive equality. "4a99"
                        // matches none of "A" through "Y", so the else returns "5A00" rather than
                        // "4B00". Every valid step for prefix 4 uses uppercase input, for example
                        // "4R99" to "4S00".
                        if (letter == "A")//字母A开头
                            newID = "4B00";
                        else if (letter == "B")//字母B开头
                            newID = "4C00";
                        else if (letter == "C")//字母C开头
                            newID = "4D00";
                        else if (letter == "D")//字母D开头
                            newID = "4E00";
                        else if (letter == "E")//字母E开头
                            newID = "4F00";
                        else if (letter == "F")//字母F开头
                            newID = "4G00";
                        else if (letter == "G")//字母G开头
                            newID = "4H00";
                        else if (letter == "H")//字母H开头
                            newID = "4J00";
                        else if (letter == "J")//字母J开头
                            newID = "4K00";
                        else if (letter == "K")//字母K开头
                            newID = "4L00";
                        else if (letter == "L")//字母L开头
                            newID = "4M00";
                        else if (letter == "M")//字母M开头
                            newID = "4N00";
                        else if (letter == "N")//字母N开头
                            newID = "4P00";
                        else if (letter == "P")//字母P开头
                            newID = "4Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "4R00";
                        else if (letter == "R")//字母R开头
                            newID = "4S00";
                        else if (letter == "S")//字母S开头
                            newID = "4T00";
                        else if (letter == "T")//字母T开头
                            newID = "4U00";
                        else if (letter == "U")//字母U开头
                            newID = "4V00";
                        else if (letter == "V")//字母V开头
                            newID = "4W00";
                        else if (letter == "W")//字母W开头
                            newID = "4X00";
                        else if (letter == "X")//字母X开头
                            newID = "4Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "4Z00";
                        else
                            newID = "5A00";
                    }
                    else if (prefix == "5")
                    {
                        // A trace for prefix 5: "5H98" reaches the tail increment above and
                        // becomes "5H99". On the next call the tail 99 brings it here, and the
                        // letter H gives "5J00". Then "5J00" through "5J99" follow by plain
                        // increments, and "5Z99" ends the prefix with "6A00".
                        if (letter == "A")//字母A开头
                            newID = "5B00";
                        else if (letter == "B")//字母B开头
                            newID = "5C00";
                        else if (letter == "C")//字母C开头
                            newID = "5D00";
                        else if (letter == "D")//字母D开头
                            newID = "5E00";
                        else if (letter == "E")//字母E开头
                            newID = "5F00";
                        else if (letter == "F")//字母F开头
                            newID = "5G00";
                        else if (letter == "G")//字母G开头
                            newID = "5H00";
                        else if (letter == "H")//字母H开头
                            newID = "5J00";
                        else if (letter == "J")//字母J开头
                            newID = "5K00";
                        else if (letter == "K")//字母K开头
                            newID = "5L00";
                        else if (letter == "L")//字母L开头
                            newID = "5M00";
                        else if (letter == "M")//字母M开头
                            newID = "5N00";
                        else if (letter == "N")//字母N开头
                            newID = "5P00";
                        else if (letter == "P")//字母P开头
                            newID = "5Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "5R00";
                        else if (letter == "R")//字母R开头
                            newID = "5S00";
                        else if (letter == "S")//字母S开头
                            newID = "5T00";
                        else if (letter == "T")//字母T开头
                            newID = "5U00";
                        else if (letter == "U")//字母U开头
                            newID = "5V00";
                        else if (letter == "V")//字母V开头
                            newID = "5W00";
                        else if (letter == "W")//字母W开头
                            newID = "5X00";
                        else if (letter == "X")//字母X开头
                            newID = "5Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "5Z00";
                        else
                            newID = "6A00";
                    }
                    else if (prefix == "6")
                    {
                        // For prefix 6, the chain stops at the first matching letter, so later
                        // comparisons are skipped once one matches. Each branch assigns newID
                        // exactly once. "6T99" gives "6U00", "6U99" gives "6V00", and the else
                        // turns "6Z99" into "7A00".
                        if (letter == "A")//字母A开头
                            newID = "6B00";
                        else if (letter == "B")//字母B开头
                            newID = "6C00";
                        else if (letter == "C")//字母C开头
                            newID = "6D00";
                        else if (letter == "D")//字母D开头
                            newID = "6E00";
                        else if (letter == "E")//字母E开头
                            newID = "6F00";
                        else if (letter == "F")//字母F开头
                            newID = "6G00";
                        else if (letter == "G")//字母G开头
                            newID = "6H00";
                        else if (letter == "H")//字母H开头
                            newID = "6J00";
                        else if (letter == "J")//字母J开头
                            newID = "6K00";
                        else if (letter == "K")//字母K开头
                            newID = "6L00";
                        else if (letter == "L")//字母L开头
                            newID = "6M00";
                        else if (letter == "M")//字母M开头
                            newID = "6N00";
                        else if (letter == "N")//字母N开头
                            newID = "6P00";
                        else if (letter == "P")//字母P开头
                            newID = "6Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "6R00";
                        else if (letter == "R")//字母R开头
                            newID = "6S00";
                        else if (letter == "S")//字母S开头
                            newID = "6T00";
                        else if (letter == "T")//字母T开头
                            newID = "6U00";
                        else if (letter == "U")//字母U开头
                            newID = "6V00";
                        else if (letter == "V")//字母V开头
                            newID = "6W00";
                        else if (letter == "W")//字母W开头
                            newID = "6X00";
                        else if (letter == "X")//字母X开头
                            newID = "6Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "6Z00";
                        else
                            newID = "7A00";
                    }
                    else if (prefix == "7")
                    {
                        // Prefix 7 ends its letter run at "7Z99", which returns "8A00". Within the
                        // run, "7W99" becomes "7X00" and "7X99" becomes "7Y00". Each result has
                        // tail 00, so the next 99 calls only increment the tail before this chain
                        // is reached again.
                        if (letter == "A")//字母A开头
                            newID = "7B00";
                        else if (letter == "B")//字母B开头
                            newID = "7C00";
                        else if (letter == "C")//字母C开头
                            newID = "7D00";
                        else if (letter == "D")//字母D开头
                            newID = "7E00";
                        else if (letter == "E")//字母E开头
                            newID = "7F00";
                        else if (letter == "F")//字母F开头
                            newID = "7G00";
                        else if (letter == "G")//字母G开头
                            newID = "7H00";
                        else if (letter == "H")//字母H开头
                            newID = "7J00";
                        else if (letter == "J")//字母J开头
                            newID = "7K00";
                        else if (letter == "K")//字母K开头
                            newID = "7L00";
                        else if (letter == "L")//字母L开头
                            newID = "7M00";
                        else if (letter == "M")//字母M开头
                            newID = "7N00";
                        else if (letter == "N")//字母N开头
                            newID = "7P00";
                        else if (letter == "P")//字母P开头
                            newID = "7Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "7R00";
                        else if (letter == "R")//字母R开头
                            newID = "7S00";
                        else if (letter == "S")//字母S开头
                            newID = "7T00";
                        else if (letter == "T")//字母T开头
                            newID = "7U00";
                        else if (letter == "U")//字母U开头
                            newID = "7V00";
                        else if (letter == "V")//字母V开头
                            newID = "7W00";
                        else if (letter == "W")//字母W开头
                            newID = "7X00";
                        else if (letter == "X")//字母X开头
                            newID = "7Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "7Z00";
                        else
                            newID = "8A00";
                    }
                    else if (prefix == "8")
                    {
                        // After "8Z99" the else gives "9A00", which still has a digit head and is
                        // handled by the prefix 9 block when its tail next reaches 99. Inside this
                        // block, "8G99" becomes "8H00" and "8H99" becomes "8J00".
                        if (letter == "A")//字母A开头
                            newID = "8B00";
                        else if (letter == "B")//字母B开头
                            newID = "8C00";
                        else if (letter == "C")//字母C开头
                            newID = "8D00";
                        else if (letter == "D")//字母D开头
                            newID = "8E00";
                        else if (letter == "E")//字母E开头
                            newID = "8F00";
                        else if (letter == "F")//字母F开头
                            newID = "8G00";
                        else if (letter == "G")//字母G开头
                            newID = "8H00";
                        else if (letter == "H")//字母H开头
                            newID = "8J00";
                        else if (letter == "J")//字母J开头
                            newID = "8K00";
                        else if (letter == "K")//字母K开头
                            newID = "8L00";
                        else if (letter == "L")//字母L开头
                            newID = "8M00";
                        else if (letter == "M")//字母M开头
                            newID = "8N00";
                        else if (letter == "N")//字母N开头
                            newID = "8P00";
                        else if (letter == "P")//字母P开头
                            newID = "8Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "8R00";
                        else if (letter == "R")//字母R开头
                            newID = "8S00";
                        else if (letter == "S")//字母S开头
                            newID = "8T00";
                        else if (letter == "T")//字母T开头
                            newID = "8U00";
                        else if (letter == "U")//字母U开头
                            newID = "8V00";
                        else if (letter == "V")//字母V开头
                            newID = "8W00";
                        else if (letter == "W")//字母W开头
                            newID = "8X00";
                        else if (letter == "X")//字母X开头
                            newID = "8Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "8Z00";
                        else
                            newID = "9A00";
                    }
                    else if (prefix == "9")
                    {
                        // Prefix 9 is the last digit head. Its else leads into two-letter heads,
                        // so "9Z99" returns "AA00". Inside the block, "9E99" becomes "9F00". Ten
                        // digit prefixes times 2400 codes each give 24000 codes from 0A00 to 9Z99.
                        if (letter == "A")//字母A开头
                            newID = "9B00";
                        else if (letter == "B")//字母B开头
                            newID = "9C00";
                        else if (letter == "C")//字母C开头
                            newID = "9D00";
                        else if (letter == "D")//字母D开头
                            newID = "9E00";
                        else if (letter == "E")//字母E开头
                            newID = "9F00";
                        else if (letter == "F")//字母F开头
                            newID = "9G00";
                        else if (letter == "G")//字母G开头
                            newID = "9H00";
                        else if (letter == "H")//字母H开头
                            newID = "9J00";
                        else if (letter == "J")//字母J开头
                            newID = "9K00";
                        else if (letter == "K")//字母K开头
                            newID = "9L00";
                        else if (letter == "L")//字母L开头
                            newID = "9M00";
                        else if (letter == "M")//字母M开头
                            newID = "9N00";
                        else if (letter == "N")//字母N开头
                            newID = "9P00";
                        else if (letter == "P")//字母P开头
                            newID = "9Q00";
                        else if (letter == "Q")//字母Q开头
                            newID = "9R00";
                        else if (letter == "R")//字母R开头
                            newID = "9S00";
                        else if (letter == "S")//字母S开头
                            newID = "9T00";
                        else if (letter == "T")//字母T开头
                            newID = "9U00";
                        else if (letter == "U")//字母U开头
                            newID = "9V00";
                        else if (letter == "V")//字母V开头
                            newID = "9W00";
                        else if (letter == "W")//字母W开头
                            newID = "9X00";
                        else if (letter == "X")//字母X开头
                            newID = "9Y00";
                        else if (letter == "Y")//字母Y开头
                            newID = "9Z00";
                        else
                            newID = "AA00";
                    }

                    else if (prefix == "A")
                    {
                        // From prefix A onward, both head characters are letters. "AA99" gives
                        // "AB00" and "AZ99" gives "BA00". These codes do not overlap A000-A999
                        // from the three-digit branch, since their second character is a letter
                        // rather than a digit.
                        if (letter == "A")//字母A开头
                            newID = "AB00";
                        else if (letter == "B")//字母B开头
                            newID = "AC00";
                        else if (letter == "C")//字母C开头
                            newID = "AD00";
                        else if (letter == "D")//字母D开头
                            newID = "AE00";
                        else if (letter == "E")//字母E开头
                            newID = "AF00";
                        else if (letter == "F")//字母F开头
                            newID = "AG00";
                        else if (letter == "G")//字母G开头
                            newID = "AH00";
                        else if (letter == "H")//字母H开头
                            newID = "AJ00";
                        else if (letter == "J")//字母J开头
                            newID = "AK00";
                        else if (letter == "K")//字母K开头
                            newID = "AL00";
                        else if (letter == "L")//字母L开头
                            newID = "AM00";
                        else if (letter == "M")//字母M开头
                            newID = "AN00";
                        else if (letter == "N")//字母N开头
                            newID = "AP00";
                        else if (letter == "P")//字母P开头
                            newID = "AQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "AR00";
                        else if (letter == "R")//字母R开头
                            newID = "AS00";
                        else if (letter == "S")//字母S开头
                            newID = "AT00";
                        else if (letter == "T")//字母T开头
                            newID = "AU00";
                        else if (letter == "U")//字母U开头
                            newID = "AV00";
                        else if (letter == "V")//字母V开头
                            newID = "AW00";
                        else if (letter == "W")//字母W开头
                            newID = "AX00";
                        else if (letter == "X")//字母X开头
                            newID = "AY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "AZ00";
                        else
                            newID = "BA00";
                    }

                    else if (prefix == "B")
                    {
                        // The second head character changes first, and prefix changes only when
                        // the letter passes Z, much like a two-place counter. For prefix B, "BB99"
                        // gives "BC00" and "BZ99" moves to "CA00".
                        if (letter == "A")//字母A开头
                            newID = "BB00";
                        else if (letter == "B")//字母B开头
                            newID = "BC00";
                        else if (letter == "C")//字母C开头
                            newID = "BD00";
                        else if (letter == "D")//字母D开头
                            newID = "BE00";
                        else if (letter == "E")//字母E开头
                            newID = "BF00";
                        else if (letter == "F")//字母F开头
                            newID = "BG00";
                        else if (letter == "G")//字母G开头
                            newID = "BH00";
                        else if (letter == "H")//字母H开头
                            newID = "BJ00";
                        else if (letter == "J")//字母J开头
                            newID = "BK00";
                        else if (letter == "K")//字母K开头
                            newID = "BL00";
                        else if (letter == "L")//字母L开头
                            newID = "BM00";
                        else if (letter == "M")//字母M开头
                            newID = "BN00";
                        else if (letter == "N")//字母N开头
                            newID = "BP00";
                        else if (letter == "P")//字母P开头
                            newID = "BQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "BR00";
                        else if (letter == "R")//字母R开头
                            newID = "BS00";
                        else if (letter == "S")//字母S开头
                            newID = "BT00";
                        else if (letter == "T")//字母T开头
                            newID = "BU00";
                        else if (letter == "U")//字母U开头
                            newID = "BV00";
                        else if (letter == "V")//字母V开头
                            newID = "BW00";
                        else if (letter == "W")//字母W开头
                            newID = "BX00";
                        else if (letter == "X")//字母X开头
                            newID = "BY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "BZ00";
                        else
                            newID = "CA00";
                    }

                    else if (prefix == "C")
                    {
                        // For prefix C, "CK99" gives "CL00" and "CL99" gives "CM00". The else
                        // turns "CZ99" into "DA00", so prefix C covers 2400 codes just like every
                        // other prefix.
                        if (letter == "A")//字母A开头
                            newID = "CB00";
                        else if (letter == "B")//字母B开头
                            newID = "CC00";
                        else if (letter == "C")//字母C开头
                            newID = "CD00";
                        else if (letter == "D")//字母D开头
                            newID = "CE00";
                        else if (letter == "E")//字母E开头
                            newID = "CF00";
                        else if (letter == "F")//字母F开头
                            newID = "CG00";
                        else if (letter == "G")//字母G开头
                            newID = "CH00";
                        else if (letter == "H")//字母H开头
                            newID = "CJ00";
                        else if (letter == "J")//字母J开头
                            newID = "CK00";
                        else if (letter == "K")//字母K开头
                            newID = "CL00";
                        else if (letter == "L")//字母L开头
                            newID = "CM00";
                        else if (letter == "M")//字母M开头
                            newID = "CN00";
                        else if (letter == "N")//字母N开头
                            newID = "CP00";
                        else if (letter == "P")//字母P开头
                            newID = "CQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "CR00";
                        else if (letter == "R")//字母R开头
                            newID = "CS00";
                        else if (letter == "S")//字母S开头
                            newID = "CT00";
                        else if (letter == "T")//字母T开头
                            newID = "CU00";
                        else if (letter == "U")//字母U开头
                            newID = "CV00";
                        else if (letter == "V")//字母V开头
                            newID = "CW00";
                        else if (letter == "W")//字母W开头
                            newID = "CX00";
                        else if (letter == "X")//字母X开头
                            newID = "CY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "CZ00";
                        else
                            newID = "DA00";
                    }

                    else if (prefix == "D")
                    {
                        // For prefix D, "DD99" becomes "DE00", with the tail reset to 00 even
                        // though the head repeats the letter. The else turns "DZ99" into "EA00".
                        if (letter == "A")//字母A开头
                            newID = "DB00";
                        else if (letter == "B")//字母B开头
                            newID = "DC00";
                        else if (letter == "C")//字母C开头
                            newID = "DD00";
                        else if (letter == "D")//字母D开头
                            newID = "DE00";
                        else if (letter == "E")//字母E开头
                            newID = "DF00";
                        else if (letter == "F")//字母F开头
                            newID = "DG00";
                        else if (letter == "G")//字母G开头
                            newID = "DH00";
                        else if (letter == "H")//字母H开头
                            newID = "DJ00";
                        else if (letter == "J")//字母J开头
                            newID = "DK00";
                        else if (letter == "K")//字母K开头
                            newID = "DL00";
                        else if (letter == "L")//字母L开头
                            newID = "DM00";
                        else if (letter == "M")//字母M开头
                            newID = "DN00";
                        else if (letter == "N")//字母N开头
                            newID = "DP00";
                        else if (letter == "P")//字母P开头
                            newID = "DQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "DR00";
                        else if (letter == "R")//字母R开头
                            newID = "DS00";
                        else if (letter == "S")//字母S开头
                            newID = "DT00";
                        else if (letter == "T")//字母T开头
                            newID = "DU00";
                        else if (letter == "U")//字母U开头
                            newID = "DV00";
                        else if (letter == "V")//字母V开头
                            newID = "DW00";
                        else if (letter == "W")//字母W开头
                            newID = "DX00";
                        else if (letter == "X")//字母X开头
                            newID = "DY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "DZ00";
                        else
                            newID = "EA00";
                    }

                    else if (prefix == "E")
                    {
                        // For prefix E, "EM99" gives "EN00" and "EN99" gives "EP00". The else
                        // returns "FA00" after "EZ99".
                        if (letter == "A")//字母A开头
                            newID = "EB00";
                        else if (letter == "B")//字母B开头
                            newID = "EC00";
                        else if (letter == "C")//字母C开头
                            newID = "ED00";
                        else if (letter == "D")//字母D开头
                            newID = "EE00";
                        else if (letter == "E")//字母E开头
                            newID = "EF00";
                        else if (letter == "F")//字母F开头
                            newID = "EG00";
                        else if (letter == "G")//字母G开头
                            newID = "EH00";
                        else if (letter == "H")//字母H开头
                            newID = "EJ00";
                        else if (letter == "J")//字母J开头
                            newID = "EK00";
                        else if (letter == "K")//字母K开头
                            newID = "EL00";
                        else if (letter == "L")//字母L开头
                            newID = "EM00";
                        else if (letter == "M")//字母M开头
                            newID = "EN00";
                        else if (letter == "N")//字母N开头
                            newID = "EP00";
                        else if (letter == "P")//字母P开头
                            newID = "EQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "ER00";
                        else if (letter == "R")//字母R开头
                            newID = "ES00";
                        else if (letter == "S")//字母S开头
                            newID = "ET00";
                        else if (letter == "T")//字母T开头
                            newID = "EU00";
                        else if (letter == "U")//字母U开头
                            newID = "EV00";
                        else if (letter == "V")//字母V开头
                            newID = "EW00";
                        else if (letter == "W")//字母W开头
                            newID = "EX00";
                        else if (letter == "X")//字母X开头
                            newID = "EY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "EZ00";
                        else
                            newID = "FA00";
                    }

                    else if (prefix == "F")
                    {
                        // For prefix F, "FF99" gives "FG00" and "FY99" gives "FZ00". A call with
                        // "FZ99" falls to the else and returns "GA00".
                        if (letter == "A")//字母A开头
                            newID = "FB00";
                        else if (letter == "B")//字母B开头
                            newID = "FC00";
                        else if (letter == "C")//字母C开头
                            newID = "FD00";
                        else if (letter == "D")//字母D开头
                            newID = "FE00";
                        else if (letter == "E")//字母E开头
                            newID = "FF00";
                        else if (letter == "F")//字母F开头
                            newID = "FG00";
                        else if (letter == "G")//字母G开头
                            newID = "FH00";
                        else if (letter == "H")//字母H开头
                            newID = "FJ00";
                        else if (letter == "J")//字母J开头
                            newID = "FK00";
                        else if (letter == "K")//字母K开头
                            newID = "FL00";
                        else if (letter == "L")//字母L开头
                            newID = "FM00";
                        else if (letter == "M")//字母M开头
                            newID = "FN00";
                        else if (letter == "N")//字母N开头
                            newID = "FP00";
                        else if (letter == "P")//字母P开头
                            newID = "FQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "FR00";
                        else if (letter == "R")//字母R开头
                            newID = "FS00";
                        else if (letter == "S")//字母S开头
                            newID = "FT00";
                        else if (letter == "T")//字母T开头
                            newID = "FU00";
                        else if (letter == "U")//字母U开头
                            newID = "FV00";
                        else if (letter == "V")//字母V开头
                            newID = "FW00";
                        else if (letter == "W")//字母W开头
                            newID = "FX00";
                        else if (letter == "X")//字母X开头
                            newID = "FY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "FZ00";
                        else
                            newID = "GA00";
                    }

                    else if (prefix == "G")
                    {
                        // For prefix G, "GR99" becomes "GS00" and "GS99" becomes "GT00". The else
                        // handles "GZ99" and returns "HA00", the first code for prefix H.
                        if (letter == "A")//字母A开头
                            newID = "GB00";
                        else if (letter == "B")//字母B开头
                            newID = "GC00";
                        else if (letter == "C")//字母C开头
                            newID = "GD00";
                        else if (letter == "D")//字母D开头
                            newID = "GE00";
                        else if (letter == "E")//字母E开头
                            newID = "GF00";
                        else if (letter == "F")//字母F开头
                            newID = "GG00";
                        else if (letter == "G")//字母G开头
                            newID = "GH00";
                        else if (letter == "H")//字母H开头
                            newID = "GJ00";
                        else if (letter == "J")//字母J开头
                            newID = "GK00";
                        else if (letter == "K")//字母K开头
                            newID = "GL00";
                        else if (letter == "L")//字母L开头
                            newID = "GM00";
                        else if (letter == "M")//字母M开头
                            newID = "GN00";
                        else if (letter == "N")//字母N开头
                            newID = "GP00";
                        else if (letter == "P")//字母P开头
                            newID = "GQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "GR00";
                        else if (letter == "R")//字母R开头
                            newID = "GS00";
                        else if (letter == "S")//字母S开头
                            newID = "GT00";
                        else if (letter == "T")//字母T开头
                            newID = "GU00";
                        else if (letter == "U")//字母U开头
                            newID = "GV00";
                        else if (letter == "V")//字母V开头
                            newID = "GW00";
                        else if (letter == "W")//字母W开头
                            newID = "GX00";
                        else if (letter == "X")//字母X开头
                            newID = "GY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "GZ00";
                        else
                            newID = "HA00";
                    }

                    else if (prefix == "H")
                    {
                        if (letter == "A")//字母A开头
                            newID = "HB00";
                        else if (letter == "B")//字母B开头
                            newID = "HC00";
                        else if (letter == "C")//字母C开头
                            newID = "HD00";
                        else if (letter == "D")//字母D开头
                            newID = "HE00";
                        else if (letter == "E")//字母E开头
                            newID = "HF00";
                        else if (letter == "F")//字母F开头
                            newID = "HG00";
                        else if (letter == "G")//字母G开头
                            newID = "HH00";
                        else if (letter == "H")//字母H开头
                            newID = "HJ00";
                        else if (letter == "J")//字母J开头
                            newID = "HK00";
                        else if (letter == "K")//字母K开头
                            newID = "HL00";
                        else if (letter == "L")//字母L开头
                            newID = "HM00";
                        else if (letter == "M")//字母M开头
                            newID = "HN00";
                        else if (letter == "N")//字母N开头
                            newID = "HP00";
                        else if (letter == "P")//字母P开头
                            newID = "HQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "HR00";
                        else if (letter == "R")//字母R开头
                            newID = "HS00";
                        else if (letter == "S")//字母S开头
                            newID = "HT00";
                        else if (letter == "T")//字母T开头
                            newID = "HU00";
                        else if (letter == "U")//字母U开头
                            newID = "HV00";
                        else if (letter == "V")//字母V开头
                            newID = "HW00";
                        else if (letter == "W")//字母W开头
                            newID = "HX00";
                        else if (letter == "X")//字母X开头
                            newID = "HY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "HZ00";
                        else
                            newID = "JA00";
                    }

                    else if (prefix == "J")
                    {
                        // Prefix J follows H in the head order. "JJ99" gives "JK00" and "JZ99"
                        // gives "KA00". As in every block, the tail of the returned code is always
                        // 00.
                        if (letter == "A")//字母A开头
                            newID = "JB00";
                        else if (letter == "B")//字母B开头
                            newID = "JC00";
                        else if (letter == "C")//字母C开头
                            newID = "JD00";
                        else if (letter == "D")//字母D开头
                            newID = "JE00";
                        else if (letter == "E")//字母E开头
                            newID = "JF00";
                        else if (letter == "F")//字母F开头
                            newID = "JG00";
                        else if (letter == "G")//字母G开头
                            newID = "JH00";
                        else if (letter == "H")//字母H开头
                            newID = "JJ00";
                        else if (letter == "J")//字母J开头
                            newID = "JK00";
                        else if (letter == "K")//字母K开头
                            newID = "JL00";
                        else if (letter == "L")//字母L开头
                            newID = "JM00";
                        else if (letter == "M")//字母M开头
                            newID = "JN00";
                        else if (letter == "N")//字母N开头
                            newID = "JP00";
                        else if (letter == "P")//字母P开头
                            newID = "JQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "JR00";
                        else if (letter == "R")//字母R开头
                            newID = "JS00";
                        else if (letter == "S")//字母S开头
                            newID = "JT00";
                        else if (letter == "T")//字母T开头
                            newID = "JU00";
                        else if (letter == "U")//字母U开头
                            newID = "JV00";
                        else if (letter == "V")//字母V开头
                            newID = "JW00";
                        else if (letter == "W")//字母W开头
                            newID = "JX00";
                        else if (letter == "X")//字母X开头
                            newID = "JY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "JZ00";
                        else
                            newID = "KA00";
                    }
                    else if (prefix == "K")
                    {
                        // For prefix K, "KQ99" becomes "KR00" and "KR99" becomes "KS00". The else
                        // turns "KZ99" into "LA00".
                        if (letter == "A")//字母A开头
                            newID = "KB00";
                        else if (letter == "B")//字母B开头
                            newID = "KC00";
                        else if (letter == "C")//字母C开头
                            newID = "KD00";
                        else if (letter == "D")//字母D开头
                            newID = "KE00";
                        else if (letter == "E")//字母E开头
                            newID = "KF00";
                        else if (letter == "F")//字母F开头
                            newID = "KG00";
                        else if (letter == "G")//字母G开头
                            newID = "KH00";
                        else if (letter == "H")//字母H开头
                            newID = "KJ00";
                        else if (letter == "J")//字母J开头
                            newID = "KK00";
                        else if (letter == "K")//字母K开头
                            newID = "KL00";
                        else if (letter == "L")//字母L开头
                            newID = "KM00";
                        else if (letter == "M")//字母M开头
                            newID = "KN00";
                        else if (letter == "N")//字母N开头
                            newID = "KP00";
                        else if (letter == "P")//字母P开头
                            newID = "KQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "KR00";
                        else if (letter == "R")//字母R开头
                            newID = "KS00";
                        else if (letter == "S")//字母S开头
                            newID = "KT00";
                        else if (letter == "T")//字母T开头
                            newID = "KU00";
                        else if (letter == "U")//字母U开头
                            newID = "KV00";
                        else if (letter == "V")//字母V开头
                            newID = "KW00";
                        else if (letter == "W")//字母W开头
                            newID = "KX00";
                        else if (letter == "X")//字母X开头
                            newID = "KY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "KZ00";
                        else
                            newID = "LA00";
                    }

                    else if (prefix == "L")
                    {
                        // For prefix L, "LA99" gives "LB00" and "LV99" gives "LW00". After "LZ99"
                        // the else returns "MA00".
                        if (letter == "A")//字母A开头
                            newID = "LB00";
                        else if (letter == "B")//字母B开头
                            newID = "LC00";
                        else if (letter == "C")//字母C开头
                            newID = "LD00";
                        else if (letter == "D")//字母D开头
                            newID = "LE00";
                        else if (letter == "E")//字母E开头
                            newID = "LF00";
                        else if (letter == "F")//字母F开头
                            newID = "LG00";
                        else if (letter == "G")//字母G开头
                            newID = "LH00";
                        else if (letter == "H")//字母H开头
                            newID = "LJ00";
                        else if (letter == "J")//字母J开头
                            newID = "LK00";
                        else if (letter == "K")//字母K开头
                            newID = "LL00";
                        else if (letter == "L")//字母L开头
                            newID = "LM00";
                        else if (letter == "M")//字母M开头
                            newID = "LN00";
                        else if (letter == "N")//字母N开头
                            newID = "LP00";
                        else if (letter == "P")//字母P开头
                            newID = "LQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "LR00";
                        else if (letter == "R")//字母R开头
                            newID = "LS00";
                        else if (letter == "S")//字母S开头
                            newID = "LT00";
                        else if (letter == "T")//字母T开头
                            newID = "LU00";
                        else if (letter == "U")//字母U开头
                            newID = "LV00";
                        else if (letter == "V")//字母V开头
                            newID = "LW00";
                        else if (letter == "W")//字母W开头
                            newID = "LX00";
                        else if (letter == "X")//字母X开头
                            newID = "LY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "LZ00";
                        else
                            newID = "MA00";
                    }

                    else if (prefix == "M")
                    {
                        // For prefix M, "MM99" becomes "MN00" and "MN99" becomes "MP00". The else
                        // returns "NA00" after "MZ99".
                        if (letter == "A")//字母A开头
                            newID = "MB00";
                        else if (letter == "B")//字母B开头
                            newID = "MC00";
                        else if (letter == "C")//字母C开头
                            newID = "MD00";
                        else if (letter == "D")//字母D开头
                            newID = "ME00";
                        else if (letter == "E")//字母E开头
                            newID = "MF00";
                        else if (letter == "F")//字母F开头
                            newID = "MG00";
                        else if (letter == "G")//字母G开头
                            newID = "MH00";
                        else if (letter == "H")//字母H开头
                            newID = "MJ00";
                        else if (letter == "J")//字母J开头
                            newID = "MK00";
                        else if (letter == "K")//字母K开头
                            newID = "ML00";
                        else if (letter == "L")//字母L开头
                            newID = "MM00";
                        else if (letter == "M")//字母M开头
                            newID = "MN00";
                        else if (letter == "N")//字母N开头
                            newID = "MP00";
                        else if (letter == "P")//字母P开头
                            newID = "MQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "MR00";
                        else if (letter == "R")//字母R开头
                            newID = "MS00";
                        else if (letter == "S")//字母S开头
                            newID = "MT00";
                        else if (letter == "T")//字母T开头
                            newID = "MU00";
                        else if (letter == "U")//字母U开头
                            newID = "MV00";
                        else if (letter == "V")//字母V开头
                            newID = "MW00";
                        else if (letter == "W")//字母W开头
                            newID = "MX00";
                        else if (letter == "X")//字母X开头
                            newID = "MY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "MZ00";
                        else
                            newID = "NA00";
                    }

                    else if (prefix == "N")
                    {
                        // For prefix N, the else returns "PA00", since the outer chain has no
                        // branch for an O prefix and the tables never produce one. Inside the
                        // block, "NC99" becomes "ND00".
                        if (letter == "A")//字母A开头
                            newID = "NB00";
                        else if (letter == "B")//字母B开头
                            newID = "NC00";
                        else if (letter == "C")//字母C开头
                            newID = "ND00";
                        else if (letter == "D")//字母D开头
                            newID = "NE00";
                        else if (letter == "E")//字母E开头
                            newID = "NF00";
                        else if (letter == "F")//字母F开头
                            newID = "NG00";
                        else if (letter == "G")//字母G开头
                            newID = "NH00";
                        else if (letter == "H")//字母H开头
                            newID = "NJ00";
                        else if (letter == "J")//字母J开头
                            newID = "NK00";
                        else if (letter == "K")//字母K开头
                            newID = "NL00";
                        else if (letter == "L")//字母L开头
                            newID = "NM00";
                        else if (letter == "M")//字母M开头
                            newID = "NN00";
                        else if (letter == "N")//字母N开头
                            newID = "NP00";
                        else if (letter == "P")//字母P开头
                            newID = "NQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "NR00";
                        else if (letter == "R")//字母R开头
                            newID = "NS00";
                        else if (letter == "S")//字母S开头
                            newID = "NT00";
                        else if (letter == "T")//字母T开头
                            newID = "NU00";
                        else if (letter == "U")//字母U开头
                            newID = "NV00";
                        else if (letter == "V")//字母V开头
                            newID = "NW00";
                        else if (letter == "W")//字母W开头
                            newID = "NX00";
                        else if (letter == "X")//字母X开头
                            newID = "NY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "NZ00";
                        else
                            newID = "PA00";
                    }

                    else if (prefix == "P")
                    {
                        // For prefix P, the letter N steps to P as well, so "PN99" gives "PP00".
                        // The else turns "PZ99" into "QA00".
                        if (letter == "A")//字母A开头
                            newID = "PB00";
                        else if (letter == "B")//字母B开头
                            newID = "PC00";
                        else if (letter == "C")//字母C开头
                            newID = "PD00";
                        else if (letter == "D")//字母D开头
                            newID = "PE00";
                        else if (letter == "E")//字母E开头
                            newID = "PF00";
                        else if (letter == "F")//字母F开头
                            newID = "PG00";
                        else if (letter == "G")//字母G开头
                            newID = "PH00";
                        else if (letter == "H")//字母H开头
                            newID = "PJ00";
                        else if (letter == "J")//字母J开头
                            newID = "PK00";
                        else if (letter == "K")//字母K开头
                            newID = "PL00";
                        else if (letter == "L")//字母L开头
                            newID = "PM00";
                        else if (letter == "M")//字母M开头
                            newID = "PN00";
                        else if (letter == "N")//字母N开头
                            newID = "PP00";
                        else if (letter == "P")//字母P开头
                            newID = "PQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "PR00";
                        else if (letter == "R")//字母R开头
                            newID = "PS00";
                        else if (letter == "S")//字母S开头
                            newID = "PT00";
                        else if (letter == "T")//字母T开头
                            newID = "PU00";
                        else if (letter == "U")//字母U开头
                            newID = "PV00";
                        else if (letter == "V")//字母V开头
                            newID = "PW00";
                        else if (letter == "W")//字母W开头
                            newID = "PX00";
                        else if (letter == "X")//字母X开头
                            newID = "PY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "PZ00";
                        else
                            newID = "QA00";
                    }

                    else if (prefix == "Q")
                    {
                        // For prefix Q, "QP99" gives "QQ00" and "QQ99" gives "QR00". The else
                        // handles "QZ99" and returns "RA00".
                        if (letter == "A")//字母A开头
                            newID = "QB00";
                        else if (letter == "B")//字母B开头
                            newID = "QC00";
                        else if (letter == "C")//字母C开头
                            newID = "QD00";
                        else if (letter == "D")//字母D开头
                            newID = "QE00";
                        else if (letter == "E")//字母E开头
                            newID = "QF00";
                        else if (letter == "F")//字母F开头
                            newID = "QG00";
                        else if (letter == "G")//字母G开头
                            newID = "QH00";
                        else if (letter == "H")//字母H开头
                            newID = "QJ00";
                        else if (letter == "J")//字母J开头
                            newID = "QK00";
                        else if (letter == "K")//字母K开头
                            newID = "QL00";
                        else if (letter == "L")//字母L开头
                            newID = "QM00";
                        else if (letter == "M")//字母M开头
                            newID = "QN00";
                        else if (letter == "N")//字母N开头
                            newID = "QP00";
                        else if (letter == "P")//字母P开头
                            newID = "QQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "QR00";
                        else if (letter == "R")//字母R开头
                            newID = "QS00";
                        else if (letter == "S")//字母S开头
                            newID = "QT00";
                        else if (letter == "T")//字母T开头
                            newID = "QU00";
                        else if (letter == "U")//字母U开头
                            newID = "QV00";
                        else if (letter == "V")//字母V开头
                            newID = "QW00";
                        else if (letter == "W")//字母W开头
                            newID = "QX00";
                        else if (letter == "X")//字母X开头
                            newID = "QY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "QZ00";
                        else
                            newID = "RA00";
                    }

                    else if (prefix == "R")
                    {
                        // For prefix R, "RE99" becomes "RF00" and "RX99" becomes "RY00". After
                        // "RZ99" the else returns "SA00".
                        if (letter == "A")//字母A开头
                            newID = "RB00";
                        else if (letter == "B")//字母B开头
                            newID = "RC00";
                        else if (letter == "C")//字母C开头
                            newID = "RD00";
                        else if (letter == "D")//字母D开头
                            newID = "RE00";
                        else if (letter == "E")//字母E开头
                            newID = "RF00";
                        else if (letter == "F")//字母F开头
                            newID = "RG00";
                        else if (letter == "G")//字母G开头
                            newID = "RH00";
                        else if (letter == "H")//字母H开头
                            newID = "RJ00";
                        else if (letter == "J")//字母J开头
                            newID = "RK00";
                        else if (letter == "K")//字母K开头
                            newID = "RL00";
                        else if (letter == "L")//字母L开头
                            newID = "RM00";
                        else if (letter == "M")//字母M开头
                            newID = "RN00";
                        else if (letter == "N")//字母N开头
                            newID = "RP00";
                        else if (letter == "P")//字母P开头
                            newID = "RQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "RR00";
                        else if (letter == "R")//字母R开头
                            newID = "RS00";
                        else if (letter == "S")//字母S开头
                            newID = "RT00";
                        else if (letter == "T")//字母T开头
                            newID = "RU00";
                        else if (letter == "U")//字母U开头
                            newID = "RV00";
                        else if (letter == "V")//字母V开头
                            newID = "RW00";
                        else if (letter == "W")//字母W开头
                            newID = "RX00";
                        else if (letter == "X")//字母X开头
                            newID = "RY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "RZ00";
                        else
                            newID = "SA00";
                    }

                    else if (prefix == "S")
                    {
                        // For prefix S, "SS99" gives "ST00" and "ST99" gives "SU00". The else
                        // moves "SZ99" to "TA00".
                        if (letter == "A")//字母A开头
                            newID = "SB00";
                        else if (letter == "B")//字母B开头
                            newID = "SC00";
                        else if (letter == "C")//字母C开头
                            newID = "SD00";
                        else if (letter == "D")//字母D开头
                            newID = "SE00";
                        else if (letter == "E")//字母E开头
                            newID = "SF00";
                        else if (letter == "F")//字母F开头
                            newID = "SG00";
                        else if (letter == "G")//字母G开头
                            newID = "SH00";
                        else if (letter == "H")//字母H开头
                            newID = "SJ00";
                        else if (letter == "J")//字母J开头
                            newID = "SK00";
                        else if (letter == "K")//字母K开头
                            newID = "SL00";
                        else if (letter == "L")//字母L开头
                            newID = "SM00";
                        else if (letter == "M")//字母M开头
                            newID = "SN00";
                        else if (letter == "N")//字母N开头
                            newID = "SP00";
                        else if (letter == "P")//字母P开头
                            newID = "SQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "SR00";
                        else if (letter == "R")//字母R开头
                            newID = "SS00";
                        else if (letter == "S")//字母S开头
                            newID = "ST00";
                        else if (letter == "T")//字母T开头
                            newID = "SU00";
                        else if (letter == "U")//字母U开头
                            newID = "SV00";
                        else if (letter == "V")//字母V开头
                            newID = "SW00";
                        else if (letter == "W")//字母W开头
                            newID = "SX00";
                        else if (letter == "X")//字母X开头
                            newID = "SY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "SZ00";
                        else
                            newID = "TA00";
                    }

                    else if (prefix == "T")
                    {
                        // For prefix T, "TJ99" becomes "TK00" and "TK99" becomes "TL00". The else
                        // returns "UA00" after "TZ99".
                        if (letter == "A")//字母A开头
                            newID = "TB00";
                        else if (letter == "B")//字母B开头
                            newID = "TC00";
                        else if (letter == "C")//字母C开头
                            newID = "TD00";
                        else if (letter == "D")//字母D开头
                            newID = "TE00";
                        else if (letter == "E")//字母E开头
                            newID = "TF00";
                        else if (letter == "F")//字母F开头
                            newID = "TG00";
                        else if (letter == "G")//字母G开头
                            newID = "TH00";
                        else if (letter == "H")//字母H开头
                            newID = "TJ00";
                        else if (letter == "J")//字母J开头
                            newID = "TK00";
                        else if (letter == "K")//字母K开头
                            newID = "TL00";
                        else if (letter == "L")//字母L开头
                            newID = "TM00";
                        else if (letter == "M")//字母M开头
                            newID = "TN00";
                        else if (letter == "N")//字母N开头
                            newID = "TP00";
                        else if (letter == "P")//字母P开头
                            newID = "TQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "TR00";
                        else if (letter == "R")//字母R开头
                            newID = "TS00";
                        else if (letter == "S")//字母S开头
                            newID = "TT00";
                        else if (letter == "T")//字母T开头
                            newID = "TU00";
                        else if (letter == "U")//字母U开头
                            newID = "TV00";
                        else if (letter == "V")//字母V开头
                            newID = "TW00";
                        else if (letter == "W")//字母W开头
                            newID = "TX00";
                        else if (letter == "X")//字母X开头
                            newID = "TY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "TZ00";
                        else
                            newID = "UA00";
                    }

                    else if (prefix == "U")
                    {
                        // For prefix U, "UU99" gives "UV00" and "UV99" gives "UW00". The else
                        // turns "UZ99" into "VA00".
                        if (letter == "A")//字母A开头
                            newID = "UB00";
                        else if (letter == "B")//字母B开头
                            newID = "UC00";
                        else if (letter == "C")//字母C开头
                            newID = "UD00";
                        else if (letter == "D")//字母D开头
                            newID = "UE00";
                        else if (letter == "E")//字母E开头
                            newID = "UF00";
                        else if (letter == "F")//字母F开头
                            newID = "UG00";
                        else if (letter == "G")//字母G开头
                            newID = "UH00";
                        else if (letter == "H")//字母H开头
                            newID = "UJ00";
                        else if (letter == "J")//字母J开头
                            newID = "UK00";
                        else if (letter == "K")//字母K开头
                            newID = "UL00";
                        else if (letter == "L")//字母L开头
                            newID = "UM00";
                        else if (letter == "M")//字母M开头
                            newID = "UN00";
                        else if (letter == "N")//字母N开头
                            newID = "UP00";
                        else if (letter == "P")//字母P开头
                            newID = "UQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "UR00";
                        else if (letter == "R")//字母R开头
                            newID = "US00";
                        else if (letter == "S")//字母S开头
                            newID = "UT00";
                        else if (letter == "T")//字母T开头
                            newID = "UU00";
                        else if (letter == "U")//字母U开头
                            newID = "UV00";
                        else if (letter == "V")//字母V开头
                            newID = "UW00";
                        else if (letter == "W")//字母W开头
                            newID = "UX00";
                        else if (letter == "X")//字母X开头
                            newID = "UY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "UZ00";
                        else
                            newID = "VA00";
                    }

                    else if (prefix == "V")
                    {
                        // For prefix V, "VG99" becomes "VH00" and "VH99" becomes "VJ00". The else
                        // returns "WA00" after "VZ99".
                        if (letter == "A")//字母A开头
                            newID = "VB00";
                        else if (letter == "B")//字母B开头
                            newID = "VC00";
                        else if (letter == "C")//字母C开头
                            newID = "VD00";
                        else if (letter == "D")//字母D开头
                            newID = "VE00";
                        else if (letter == "E")//字母E开头
                            newID = "VF00";
                        else if (letter == "F")//字母F开头
                            newID = "VG00";
                        else if (letter == "G")//字母G开头
                            newID = "VH00";
                        else if (letter == "H")//字母H开头
                            newID = "VJ00";
                        else if (letter == "J")//字母J开头
                            newID = "VK00";
                        else if (letter == "K")//字母K开头
                            newID = "VL00";
                        else if (letter == "L")//字母L开头
                            newID = "VM00";
                        else if (letter == "M")//字母M开头
                            newID = "VN00";
                        else if (letter == "N")//字母N开头
                            newID = "VP00";
                        else if (letter == "P")//字母P开头
                            newID = "VQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "VR00";
                        else if (letter == "R")//字母R开头
                            newID = "VS00";
                        else if (letter == "S")//字母S开头
                            newID = "VT00";
                        else if (letter == "T")//字母T开头
                            newID = "VU00";
                        else if (letter == "U")//字母U开头
                            newID = "VV00";
                        else if (letter == "V")//字母V开头
                            newID = "VW00";
                        else if (letter == "W")//字母W开头
                            newID = "VX00";
                        else if (letter == "X")//字母X开头
                            newID = "VY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "VZ00";
                        else
                            newID = "WA00";
                    }

                    else if (prefix == "W")
                    {
                        // For prefix W, "WW99" gives "WX00" and "WX99" gives "WY00". The else
                        // handles "WZ99" and returns "XA00".
                        if (letter == "A")//字母A开头
                            newID = "WB00";
                        else if (letter == "B")//字母B开头
                            newID = "WC00";
                        else if (letter == "C")//字母C开头
                            newID = "WD00";
                        else if (letter == "D")//字母D开头
                            newID = "WE00";
                        else if (letter == "E")//字母E开头
                            newID = "WF00";
                        else if (letter == "F")//字母F开头
                            newID = "WG00";
                        else if (letter == "G")//字母G开头
                            newID = "WH00";
                        else if (letter == "H")//字母H开头
                            newID = "WJ00";
                        else if (letter == "J")//字母J开头
                            newID = "WK00";
                        else if (letter == "K")//字母K开头
                            newID = "WL00";
                        else if (letter == "L")//字母L开头
                            newID = "WM00";
                        else if (letter == "M")//字母M开头
                            newID = "WN00";
                        else if (letter == "N")//字母N开头
                            newID = "WP00";
                        else if (letter == "P")//字母P开头
                            newID = "WQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "WR00";
                        else if (letter == "R")//字母R开头
                            newID = "WS00";
                        else if (letter == "S")//字母S开头
                            newID = "WT00";
                        else if (letter == "T")//字母T开头
                            newID = "WU00";
                        else if (letter == "U")//字母U开头
                            newID = "WV00";
                        else if (letter == "V")//字母V开头
                            newID = "WW00";
                        else if (letter == "W")//字母W开头
                            newID = "WX00";
                        else if (letter == "X")//字母X开头
                            newID = "WY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "WZ00";
                        else
                            newID = "XA00";
                    }

                    else if (prefix == "X")
                    {
                        // For prefix X, "XB99" becomes "XC00" and "XW99" becomes "XX00". The else
                        // turns "XZ99" into "YA00".
                        if (letter == "A")//字母A开头
                            newID = "XB00";
                        else if (letter == "B")//字母B开头
                            newID = "XC00";
                        else if (letter == "C")//字母C开头
                            newID = "XD00";
                        else if (letter == "D")//字母D开头
                            newID = "XE00";
                        else if (letter == "E")//字母E开头
                            newID = "XF00";
                        else if (letter == "F")//字母F开头
                            newID = "XG00";
                        else if (letter == "G")//字母G开头
                            newID = "XH00";
                        else if (letter == "H")//字母H开头
                            newID = "XJ00";
                        else if (letter == "J")//字母J开头
                            newID = "XK00";
                        else if (letter == "K")//字母K开头
                            newID = "XL00";
                        else if (letter == "L")//字母L开头
                            newID = "XM00";
                        else if (letter == "M")//字母M开头
                            newID = "XN00";
                        else if (letter == "N")//字母N开头
                            newID = "XP00";
                        else if (letter == "P")//字母P开头
                            newID = "XQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "XR00";
                        else if (letter == "R")//字母R开头
                            newID = "XS00";
                        else if (letter == "S")//字母S开头
                            newID = "XT00";
                        else if (letter == "T")//字母T开头
                            newID = "XU00";
                        else if (letter == "U")//字母U开头
                            newID = "XV00";
                        else if (letter == "V")//字母V开头
                            newID = "XW00";
                        else if (letter == "W")//字母W开头
                            newID = "XX00";
                        else if (letter == "X")//字母X开头
                            newID = "XY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "XZ00";
                        else
                            newID = "YA00";
                    }

                    else if (prefix == "Y")
                    {
                        // For prefix Y, "YL99" gives "YM00" and "YY99" gives "YZ00". The else
                        // returns "ZA00", the first code for the last prefix.
                        if (letter == "A")//字母A开头
                            newID = "YB00";
                        else if (letter == "B")//字母B开头
                            newID = "YC00";
                        else if (letter == "C")//字母C开头
                            newID = "YD00";
                        else if (letter == "D")//字母D开头
                            newID = "YE00";
                        else if (letter == "E")//字母E开头
                            newID = "YF00";
                        else if (letter == "F")//字母F开头
                            newID = "YG00";
                        else if (letter == "G")//字母G开头
                            newID = "YH00";
                        else if (letter == "H")//字母H开头
                            newID = "YJ00";
                        else if (letter == "J")//字母J开头
                            newID = "YK00";
                        else if (letter == "K")//字母K开头
                            newID = "YL00";
                        else if (letter == "L")//字母L开头
                            newID = "YM00";
                        else if (letter == "M")//字母M开头
                            newID = "YN00";
                        else if (letter == "N")//字母N开头
                            newID = "YP00";
                        else if (letter == "P")//字母P开头
                            newID = "YQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "YR00";
                        else if (letter == "R")//字母R开头
                            newID = "YS00";
                        else if (letter == "S")//字母S开头
                            newID = "YT00";
                        else if (letter == "T")//字母T开头
                            newID = "YU00";
                        else if (letter == "U")//字母U开头
                            newID = "YV00";
                        else if (letter == "V")//字母V开头
                            newID = "YW00";
                        else if (letter == "W")//字母W开头
                            newID = "YX00";
                        else if (letter == "X")//字母X开头
                            newID = "YY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "YZ00";
                        else
                            newID = "ZA00";
                    }

                    else if (prefix == "Z")
                    {
                        // Z is the last prefix. "ZY99" gives "ZZ00", and "ZZ99" reaches the else,
                        // which sets newID to "" so the sequence stops there. Counting from
                        // "0000": 10000 all-digit codes, 24 letter heads times 1000 codes, and 34
                        // prefixes times 2400 codes give 115600 codes before the empty result.
                        if (letter == "A")//字母A开头
                            newID = "ZB00";
                        else if (letter == "B")//字母B开头
                            newID = "ZC00";
                        else if (letter == "C")//字母C开头
                            newID = "ZD00";
                        else if (letter == "D")//字母D开头
                            newID = "ZE00";
                        else if (letter == "E")//字母E开头
                            newID = "ZF00";
                        else if (letter == "F")//字母F开头
                            newID = "ZG00";
                        else if (letter == "G")//字母G开头
                            newID = "ZH00";
                        else if (letter == "H")//字母H开头
                            newID = "ZJ00";
                        else if (letter == "J")//字母J开头
                            newID = "ZK00";
                        else if (letter == "K")//字母K开头
                            newID = "ZL00";
                        else if (letter == "L")//字母L开头
                            newID = "ZM00";
                        else if (letter == "M")//字母M开头
                            newID = "ZN00";
                        else if (letter == "N")//字母N开头
                            newID = "ZP00";
                        else if (letter == "P")//字母P开头
                            newID = "ZQ00";
                        else if (letter == "Q")//字母Q开头
                            newID = "ZR00";
                        else if (letter == "R")//字母R开头
                            newID = "ZS00";
                        else if (letter == "S")//字母S开头
                            newID = "ZT00";
                        else if (letter == "T")//字母T开头
                            newID = "ZU00";
                        else if (letter == "U")//字母U开头
                            newID = "ZV00";
                        else if (letter == "V")//字母V开头
                            newID = "ZW00";
                        else if (letter == "W")//字母W开头
                            newID = "ZX00";
                        else if (letter == "X")//字母X开头
                            newID = "ZY00";
                        else if (letter == "Y")//字母Y开头
                            newID = "ZZ00";
                        else
                            newID = "";
                    }
                }
            }
            // The single exit returns either the next code or "". The method keeps no state
            // between calls, so a run of codes comes only from passing each result back in. For
            // example, "0A98" gives "0A99", then "0B00", then "0B01".
            return newID;
        }
        #endregion
    }
}
