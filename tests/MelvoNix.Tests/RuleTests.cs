/*
 * Checks the rule helpers: how a full object number is built, how event types are parsed and codes
 * compared, and when a stored event is due to be sent.
 */
using System;
using System.Linq;
using Xunit;

namespace MelvoNix.Tests
{
    public class RuleTests
    {
        [Fact]
        public void FullNumberIsTwoPrefixDigitsAndFourNumberDigitsUnlessTheNumberIsLonger()
        {
            Assert.Equal("030023", Helper.FullNumber(3, "23"));
            // A prefix of 100 yields "00", while 3 yields "03".
            Assert.Equal("000023", Helper.FullNumber(100, "23"));
            // A number longer than four digits is kept whole after the two prefix digits: 7 and
            // "12345" give "012345".
            Assert.Equal("012345", Helper.FullNumber(7, "12345"));
        }

        [Fact]
        public void TypeIsParsedByExactNameAndCodesCompareWithoutCase()
        {
            Assert.Equal(ItemTemplate.EventsType.Fire, ItemTemplate.TypeParse("Fire"));
            // Parsing is case sensitive, and a name that does not match exactly falls back to
            // Other.
            Assert.Equal(ItemTemplate.EventsType.Other, ItemTemplate.TypeParse("fire"));
            // The fire entry of both type lists the windows offer.
            Assert.All(new[] { Staticdata.theEvCodeType, Staticdata.theEvCodeTypeGeneration },
                types => Assert.Equal(ItemTemplate.EventsType.Fire, types.Single(t => t.Name == "Пожар").Data));
            // CodeValidate ignores case, so "e130" matches "E130", but a different code does not
            // match.
            Assert.True(new ItemTemplate("E130", "", ItemTemplate.EventsType.Alarm, false).CodeValidate("e130"));
            Assert.False(new ItemTemplate("E130", "", ItemTemplate.EventsType.Alarm, false).CodeValidate("E131"));
        }

        [Fact]
        public void EventIsDueOnceItHasWaitedTheMinutes()
        {
            Assert.False(new ItemEvent { Time = DateTime.Now.AddSeconds(-110) }.IsTimeToSend(2));
            // At 110 seconds the event is 10 seconds short of 2 minutes. At 120 seconds, plus the
            // time taken to run the check, it is due.
            Assert.True(new ItemEvent { Time = DateTime.Now.AddSeconds(-120) }.IsTimeToSend(2));
        }
    }
}
