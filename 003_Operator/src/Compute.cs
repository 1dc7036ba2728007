/*
 * Evaluates arithmetic expressions written as text. e trims the text and passes it to Eval,
 * together with the shared Symbols field as the stack. Eval turns the infix text into postfix with
 * StringAppendixize, then evaluates that postfix string on the same stack. The stack is a string
 * array whose slot 0 holds the "#" sentinel, and its top is always the last element. SwitchSymbol
 * ranks operators for the conversion, Calculate applies one binary operator to two operand
 * strings, and Symbols must be set up by SymbolInit before StringAppendixize runs.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Operator
{
    public class Compute
    {

        #region "Fields"

        public string StringTar;

        /// <summary>
        /// Operator stack shared by e, Eval and StringAppendixize. After SymbolInit, slot 0 holds
        /// the sentinel, so a stack with one element counts as empty.
        /// </summary>
        public string[] Symbols;

        #endregion

        #region "Constructors"

        #endregion

        #region "Destructors"

        #endregion

        #region "Static Methods"

        #endregion

        #region "Instance Methods"

        /// <summary>
        /// Maps a symbol to its precedence, where higher binds tighter. Any string not listed falls
        /// through to 0, the same rank as "(", so a "(" on the stack stops the popping done for any
        /// real operator, since those rank 1 or more.
        /// </summary>
        public int SwitchSymbol(string StringTar)
        {
            int result = default;
            var point = Strings.Trim(StringTar);
            if (Operators.CompareString(point, "#", false) == 0)
            {
                // The sentinel ranks below every other symbol, so an operator arriving at an
                // otherwise empty stack is always pushed.
                result = -1;//'栈垫
            }
            else if (Operators.CompareString(point, "(", false) == 0)
            {
                result = 0;
            }
            else if (Operators.CompareString(point, "+", false) == 0)
            {
                result = 1;
            }
            else if (Operators.CompareString(point, "-", false) == 0)
            {
                result = 1;
            }
            else if (Operators.CompareString(point, "%", false) == 0)
            {
                result = 2;
            }
            else if (Operators.CompareString(point, "\\", false) == 0)
            {
                result = 3;
            }
            else if (Operators.CompareString(point, "*", false) == 0)
            {
                result = 4;
            }
            else if (Operators.CompareString(point, "/", false) == 0)
            {
                result = 4;
            }
            else if (Operators.CompareString(point, "^", false) == 0)
            {
                // ^ ranks highest, but equal ranks still pop in StringAppendixize, so "2^3^2"
                // becomes "2 3^ 2^" and evaluates as (2^3)^2 = 64.
                result = 5;
            }

            return result;
        }

        /// <summary>
        /// 中缀表达式转后缀表达式
        /// </summary>
        public string StringAppendixize(string StringTar, ref string[] Symbols)
        {
            // Builds the postfix text in SB. Each run of digits and dots is copied, while
            // operators go through the stack and are appended with no separator when popped, so
            // "1+2*3" gives "1 2 3*+". On return, only the sentinel is left on the stack.
            string str = default;
            long i;
            int k;
            string point;
            string SB = "";
            long start = 1;
            long length = Strings.Len(Strings.Trim(StringTar));
            for (i = start; i <= length; i++)
            {
                point = Strings.Mid(StringTar, (int)i, 1);
                if (Strings.Asc(point) >= 48 && Strings.Asc(point) <= 57 || Strings.Asc(point) == 46)//'0-9 或小数点
                {
                    // At i = 1 the character compared is the digit itself, so no space precedes
                    // the first number. Later, a space is added only when the previous character
                    // was not a digit or dot, so "12+3" yields "12" and then " 3".
                    SB = SB + (Strings.Asc(Strings.Mid(StringTar, Conversions.ToInteger(Interaction.IIf(i == 1, i, i - 1L)), 1))
                            >= 48 &
                            Strings.Asc(Strings.Mid(StringTar, Conversions.ToInteger(Interaction.IIf(i == 1L, 1, i - 1L)), 1))
                            <= 57
                            | Strings.Asc(Strings.Mid(StringTar, Conversions.ToInteger(Interaction.IIf(i == 1L, 1, i - 1L)), 1))
                            == 46
                          ? ""
                          : " ")
                        + point;
                }
                else if (Strings.Asc(point) == 32)//'空格
                {
                }
                else if (Operators.CompareString(point, "(", false) == 0)//'左括号
                {
                    SymbolPush(ref Symbols, point);
                }
                else if (Operators.CompareString(point, ")", false) == 0)//'右括号
                {
                    // Pops operators back to the matching "(" and appends each one to the output.
                    while (Operators.ConditionalCompareObjectNotEqual(SymbolGetTop(ref Symbols), "(", false))
                    {
                        if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(SymbolGetTop(ref Symbols), ")", false), Operators.CompareObjectEqual(SymbolGetTop(ref Symbols), "(", false))))
                        {
                            SymbolPop(ref Symbols, ref str);
                        }
                        else
                        {
                            SymbolPop(ref Symbols, ref str);
                            SB = SB + str;
                        }
                    }
                    // Removes the "(" that ended the loop; it is not written to the output.
                    SymbolPop(ref Symbols, ref str);
                }
                else if (SwitchSymbol(point) > SwitchSymbol(Conversions.ToString(SymbolGetTop(ref Symbols))))
                {
                    // An operator ranked above the current top is pushed, so it will be emitted
                    // before the lower-ranked ones beneath it.
                    SymbolPush(ref Symbols, point);
                }
                else if (SwitchSymbol(point) <= SwitchSymbol(Conversions.ToString(SymbolGetTop(ref Symbols))))
                {
                    // Walks down from the top to slot 1 and never touches the sentinel. Because
                    // each pop shrinks the array, Symbols[k] is always the current top. Popping
                    // stops at the first lower-ranked entry, so operators of equal rank group left
                    // to right.
                    for (k = Information.UBound(Symbols, 1); k > Information.LBound(Symbols, 1); k--)
                    {
                        if (SwitchSymbol(Symbols[k]) < SwitchSymbol(point))
                        {
                            break;
                        }

                        if (SwitchSymbol(Symbols[k]) >= SwitchSymbol(point))
                        {
                            SymbolPop(ref Symbols, ref str); SB += str;
                        }
                    }
                    SymbolPush(ref Symbols, point);
                }
            }
            // Flushes the remaining operators, top first, until only slot 0 is left.
            for (long j = Information.UBound(Symbols, 1); j >= Information.LBound(Symbols, 1) + 1; j += -1L)
            {
                SymbolPop(ref Symbols, ref str);
                SB += str;
            }

            return SB;
        }

        public object SymbolPush(ref string[] Symbols, string Element)
        {
            // CopyArray keeps the old contents in an array one slot longer, so every push
            // reallocates; the new element goes in the last slot.
            Symbols = (string[])Utils.CopyArray(Symbols, new string[Information.UBound(Symbols, 1) + 1L + 1L]);
            Symbols[Information.UBound(Symbols, 1)] = Element;
            object result = default;
            return result;
        }
        public object SymbolInit(ref string[] Symbols)
        {
            // Drops any previous contents and leaves only the sentinel.
            Symbols = new string[1];
            Symbols[0] = "#";//'栈垫
            object result = default;
            return result;
        }
        public object SymbolPop(ref string[] Symbols, ref string Element)
        {
            // Reads the last slot, then keeps every slot but that one in a new array whose length
            // equals the old upper bound. Popping the sentinel leaves an empty array, after which
            // any read of the top throws.
            Element = Symbols[Information.UBound(Symbols, 1)];
            Symbols = (string[])Utils.CopyArray(Symbols, new string[Information.UBound(Symbols, 1) - 1L + 1L]);
            object result = default;
            return result;
        }
        public bool SymbolEmpty(ref string[] Symbols)
        {
            // True when only slot 0 remains, which after SymbolInit means just the sentinel.
            if (Information.UBound(Symbols, 1) - Information.LBound(Symbols, 1) == 0)
                return true;
            return false;
        }
        /// <summary>
        /// 获得栈顶元素
        /// </summary>
        public object SymbolGetTop(ref string[] Symbols)
        {
            // Reads the top without removing it.
            return Symbols[Information.UBound(Symbols, 1)];
        }
        public string Eval(string StringTar, ref string[] Symbols)
        {
            string ret;//'用Eval()方法对字符串求值
            string Val1 = "";
            try
            {
                // After conversion the stack is reset and reused, this time holding operand
                // strings rather than operators.
                string str = StringAppendixize(StringTar, ref Symbols);
                SymbolInit(ref Symbols);//'初始化堆栈
                long i;
                string str1 = "";
                long j;

                var start = 1L;
                var length = Strings.Len(str);
                // Scans the postfix text. Each digit run becomes one operand on the stack and
                // spaces are skipped. Each operator pops two operands and pushes the result as
                // text.
                for (i = start; i <= length; i++)//'将后缀表达式按运算符切分
                {
                    if (Strings.Asc(Strings.Mid(str, (int)i, 1))>=48
                        &&
                        Strings.Asc(Strings.Mid(str, (int)(i), 1))<=57
                        || Strings.Asc(Strings.Mid(str, (int)(i), 1))==46)//'0-9 或小数点
                    {
                        str1 = "";
                        for (j = i; j <= length
                            && (Strings.Asc(Strings.Mid(str, (int)(j), 1)) >= 48
                            && Strings.Asc(Strings.Mid(str, (int)(j), 1)) <= 57
                            || Strings.Asc(Strings.Mid(str, (int)(j), 1)) == 46);
                            j++)
                        {
                            str1 = str1+Strings.Mid(str, (int)(j), 1) ;  
                        }
                        SymbolPush(ref Symbols, str1);
                        // Puts i on the last digit of the run, so the loop's increment lands on
                        // the character that follows the number.
                        i = j-1;
                    }
                    else if (Strings.Asc(Strings.Mid(str, (int)i, 1))==32)//'空
                    {
                    }
                    else if (
                        Strings.Asc(Strings.Mid(str, (int)i, 1))==37
                        || Strings.Asc(Strings.Mid(str, (int)(i), 1))==42
                        || Strings.Asc(Strings.Mid(str, (int)(i), 1))==43
                        || Strings.Asc(Strings.Mid(str, (int)(i), 1))==45
                        || Strings.Asc(Strings.Mid(str, (int)(i), 1))==47
                        || Strings.Asc(Strings.Mid(str, (int)(i), 1))==92
                        || Strings.Asc(Strings.Mid(str, (int)(i), 1))==94
                    )//'%*+-/\^
                    {
                        // The first pop gives the right-hand operand, because it was pushed last.
                        // For "1 2 3*+", '*' computes 2*3 = "6", then '+' computes 1+6 = "7".
                        SymbolPop(ref Symbols, ref str1);
                        SymbolPop(ref Symbols, ref Val1);
                        str1 = Calculate(Val1, Strings.Mid(str, (int)i, 1), str1);
                        SymbolPush(ref Symbols, str1);
                    }
                }

                ret = Conversions.ToString(SymbolGetTop(ref Symbols));
                return ret;
            }
            catch (Exception ex)
            {
                // Any exception from the conversion or the evaluation is swallowed, and the
                // original text is returned instead of a result.
                ProjectData.SetProjectError(ex);
                ret = StringTar;
                ProjectData.ClearProjectError();
            }
            return ret;
        }

        public string Calculate(string Val1, string Op, string Val2)
        {
            string result = default;
            string point = Op;
            if (Operators.CompareString(point, "%", false) == 0)
            {
                // IIf evaluates both branches, so the division runs even when the divisor is zero.
                // With doubles this gives NaN or Infinity rather than an exception, and the check
                // then picks the message.
                result = Conversions.ToString(Interaction.IIf(
                    !(Conversions.ToDouble(Val2) == 0.0), Conversion.Val(Val1) % Conversion.Val(Val2),
                    "除数为零"));
            }
            else if (Operators.CompareString(point, "/", false) == 0)
            {
                result = Conversions.ToString(Interaction.IIf(
                    !(Conversions.ToDouble(Val2) == 0.0), Conversion.Val(Val1) / Conversion.Val(Val2),
                    "除数为零"));
            }
            else if (Operators.CompareString(point, "\\", false) == 0)
            {
                // Rounds both operands with Math.Round, which sends halves to even, then divides
                // as checked long integers, truncating toward zero: 7.4\2 becomes 7\2 = 3.
                result = !(Conversions.ToDouble(Val2) == 0.0)
                    ? Conversions.ToString(checked((long)Math.Round(Conversion.Val(Val1)) / (long)Math.Round(Conversion.Val(Val2))))
                    : "除数为零";
            }
            else if (Operators.CompareString(point, "*", false) == 0)
                result = Conversions.ToString(Conversion.Val(Val1) * Conversion.Val(Val2));
            else if (Operators.CompareString(point, "+", false) == 0)
                result = Conversions.ToString(Conversion.Val(Val1) + Conversion.Val(Val2));
            else if (Operators.CompareString(point, "-", false) == 0)
                result = Conversions.ToString(Conversion.Val(Val1) - Conversion.Val(Val2));
            else if (Operators.CompareString(point, "^", false) == 0)
                result = Conversions.ToString((double)Math.Pow(Conversion.Val(Val1), Conversion.Val(Val2)));
            return result;
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Resets the shared stack, evaluates the trimmed text, and reads the leading number of the
        /// result with Conversion.Val. When Eval fails and hands back the input, Val reads whatever
        /// number that text starts with.
        /// </summary>
        public double e(string Str)
        {
            SymbolInit(ref Symbols);
            return Conversion.Val(Eval(Strings.Trim(Str), ref Symbols));
        }
        #endregion

    }

}
