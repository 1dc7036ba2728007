/*
 * Tests the Operator helpers one by one: the expression evaluator Compute, MD5 hex output, full-
 * and half-width conversion, Chinese capital amounts, pinyin initials, and INI file writing and
 * reading. Each test builds its helper with new and checks fixed inputs against fixed outputs.
 */
using System;
using System.IO;
using Operator;
using Xunit;

namespace Tests
{
    public class OperatorTests
    {
        [Fact]
        public void ComputeEvaluatesWithPrecedenceAndParentheses()
        {
            var c = new Compute();
            Assert.Equal(14, c.e("2+3*4"));
            Assert.Equal(20, c.e("(2+3)*4"));
            Assert.Equal(1.5, c.e("7.5/5"));
            // Backslash gives a whole-number result: 7.6 \ 2 yields 4.
            Assert.Equal(4, c.e("7.6\\2"));
            Assert.Equal(1, c.e("7%3*1"));
            Assert.Equal(9, c.e("3^2"));
        }

        [Fact]
        public void ComputeDivisionByZeroGivesTheMessage()
        {
            var c = new Compute();
            // On a zero divisor, Calculate returns the message string, while e yields 0 for the
            // same division. An unknown operator makes Calculate return null.
            Assert.Equal("除数为零", c.Calculate("8", "/", "0"));
            Assert.Equal("除数为零", c.Calculate("8", "\\", "0"));
            Assert.Equal(0, c.e("8/0"));
            Assert.Null(c.Calculate("8", "&", "2"));
        }

        [Fact]
        public void Md5HexOf32And16()
        {
            var md5 = new MD5();
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", md5.ComputeHashHex("abc", 32));
            // The 16-character form is the middle of the 32-character hash, characters 9 to 24.
            Assert.Equal("3CD24FB0D6963F7D", md5.ComputeHashHex("abc", 16));
        }

        [Fact]
        public void FullAndHalfWidthRoundTrip()
        {
            var s = new ToSBC();
            Assert.Equal("ＡＢ　１２", s.ToFullWidth("AB 12"));
            // Full-width letters, digits and the ideographic space are turned back, and other
            // characters are left as they are.
            Assert.Equal("AB 12中", s.ToDBC("ＡＢ　１２中"));
        }

        [Fact]
        public void ChineseCapitalAmounts()
        {
            var c = new ConvertChineseNum();
            // The zero between the thousands digit and the units digit is read out, and 20 fen
            // become two jiao with no closing "整".
            Assert.Equal("壹仟零伍元贰角", c.ToChineseCapital(1005.20));
            Assert.Equal("壹佰元整", c.ToChineseCapital(100));
            Assert.Equal("伍角", c.ToChineseCapital(0.5));
            Assert.Equal("壹万零伍元整", c.ToChineseCapital(10005));
            // At 1e13 the amount comes back as plain digits.
            Assert.Equal("10000000000000", c.ToChineseCapital(1e13));
        }

        [Fact]
        public void PinYinInitialsUnderGb2312()
        {
            // Chinese characters become uppercase initials, while letters and digits pass through
            // with their case kept.
            Assert.Equal("ZGA1b", new TranPinYin().GetPinYin("中国A1b"));
        }

        [Fact]
        public void IniValueWrittenAndReadBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            var ini = new IniFile();
            // A missing file or key gives the default value.
            Assert.Equal("无", ini.GetINI("System", "Dept", "无", file));
            ini.WriteINI("LoginWindow", "当前部门", "总部", file);
            ini.WriteINI("System", "Dept", "A01", file);
            ini.WriteINI("System", "Other", "x", file);
            // Writing an existing key replaces its value, and the lowercase lookup below shows
            // that section and key names match regardless of case.
            ini.WriteINI("System", "Dept", "B02", file);
            Assert.Equal("B02", ini.GetINI("System", "Dept", "", file));
            Assert.Equal("x", ini.GetINI("system", "other", "", file));
            Assert.Equal("总部", ini.GetINI("LoginWindow", "当前部门", "", file));
            File.Delete(file);
        }
    }
}
