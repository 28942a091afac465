/*
 * Checks how Lexer.Split breaks a procedure-call statement into tokens. Runs of whitespace
 * separate tokens, and leading or trailing whitespace produces none. Signed and floating-point
 * numbers keep their original text, and quoted strings come back without their quotes. An
 * unterminated string, a disallowed symbol at the start of an argument or inside one, and text
 * glued to a closing quote are all rejected with ArgumentException. The passing tests call ToArray
 * so the whole sequence is produced before the checks.
 */
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.BusinessLogic.TestExecutive.InternalApi;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi
{
    /// <summary>
    /// Provides unit tests for class Lexer
    /// </summary>
    [TestClass]
    public class LexerTest
    {        
        /// <summary>
        /// Simulate a split statement and check whether no exception is thrown.        
        /// </summary>
        [TestMethod]
        public void LexerSplitCorrectParsesSimpleStatementTest()
        {
            // An underscore is accepted as the first character of a procedure name; the result is
            // just the Call token and the name.
            const string Statement = "Call _AutomatedProcedure";
            string[] splitted = Lexer.Split(Statement).ToArray();
            Assert.AreEqual(2, splitted.Length);            
                
            Assert.AreEqual("Call", splitted[0]);
            Assert.AreEqual("_AutomatedProcedure", splitted[1]);                      
        }

        /// <summary>
        /// Simulate a split statement and check whether no exception is thrown.        
        /// </summary>
        [TestMethod]
        public void LexerSplitCorrectParsesStatementWithParameterTest()
        {
            // The integer argument comes back as the string "23", not converted to a number.
            const string Statement = "Call AutomatedProcedure 23";
            string[] splitted = Lexer.Split(Statement).ToArray();
            Assert.AreEqual(3, splitted.Length);            
                
            Assert.AreEqual("Call", splitted[0]);
            Assert.AreEqual("AutomatedProcedure", splitted[1]);
            Assert.AreEqual("23", splitted[2]);            
        }

        /// <summary>
        /// Simulate a split statement and check whether no exception is thrown.        
        /// </summary>
        [TestMethod]
        public void LexerSplitCorrectParsesStatementWithTwoParametersTest()
        {
            // A leading minus or plus stays part of the numeric token instead of becoming a
            // separate token, which is why four tokens are expected and not six.
            const string Statement = "Call AutomatedProcedure -23 +23";
            string[] splitted = Lexer.Split(Statement).ToArray();
            Assert.AreEqual(4, splitted.Length);            
                
            Assert.AreEqual("Call", splitted[0]);
            Assert.AreEqual("AutomatedProcedure", splitted[1]);
            Assert.AreEqual("-23", splitted[2]);
            Assert.AreEqual("+23", splitted[3]);
        }

        /// <summary>
        /// Simulate a split statement and check whether no exception is thrown.        
        /// </summary>
        [TestMethod]
        public void LexerSplitCorrectParsesStatementWithFloatParametersTest()
        {
            // A number may start with a decimal point and may carry a signed exponent; the minus
            // inside 1.3e-21 does not split the token.
            const string Statement = "Call AutomatedProcedure .05 1.3e-21";
            string[] splitted = Lexer.Split(Statement).ToArray();
            Assert.AreEqual(4, splitted.Length);

            Assert.AreEqual("Call", splitted[0]);
            Assert.AreEqual("AutomatedProcedure", splitted[1]);
            Assert.AreEqual(".05", splitted[2]);
            Assert.AreEqual("1.3e-21", splitted[3]);
        }

        /// <summary>
        /// Simulate a split statement and check whether no exception is thrown.        
        /// </summary>
        [TestMethod]
        public void LexerSplitCorrectParsesStatementWithStringParameterTest()
        {
            // The quotes delimit the string and are dropped: the third token is Hello with five
            // characters, not seven.
            const string Statement = "Call AutomatedProcedure \"Hello\"";
            string[] splitted = Lexer.Split(Statement).ToArray();
            Assert.AreEqual(3, splitted.Length);

            Assert.AreEqual("Call", splitted[0]);
            Assert.AreEqual("AutomatedProcedure", splitted[1]);
            Assert.AreEqual("Hello", splitted[2]);                        
        }

        /// <summary>
        /// Simulate a split statement and check whether no exception is thrown.        
        /// </summary>
        [TestMethod]
        public void LexerSplitCorrectParsesStatementWithMatchParametersTest()
        {
            // Mixes strings and numbers in one call to show that token order follows the statement
            // from left to right, seven tokens in all.
            const string Statement = "Call AutomatedProcedure \"Hello\" -23 1.3 +23 \"World\"";
            string[] splitted = Lexer.Split(Statement).ToArray();
            Assert.AreEqual(7, splitted.Length);

            Assert.AreEqual("Call", splitted[0]);
            Assert.AreEqual("AutomatedProcedure", splitted[1]);
            Assert.AreEqual("Hello", splitted[2]);            
            Assert.AreEqual("-23", splitted[3]);
            Assert.AreEqual("1.3", splitted[4]);
            Assert.AreEqual("+23", splitted[5]);
            Assert.AreEqual("World", splitted[6]);
        }

        /// <summary>
        /// Simulate a split statement and check whether no exception is thrown.        
        /// </summary>
        [TestMethod]
        public void LexerSplitCorrectParsesStatementWithParametersAndWhiteSpacesTest()
        {
            // Two spaces before Call, three between words and two at the end still give four
            // tokens, so repeated whitespace never yields empty tokens.
            const string Statement = "  Call   AutomatedProcedure .05   1.3e-21  ";
            string[] splitted = Lexer.Split(Statement).ToArray();
            Assert.AreEqual(4, splitted.Length);

            Assert.AreEqual("Call", splitted[0]);
            Assert.AreEqual("AutomatedProcedure", splitted[1]);
            Assert.AreEqual(".05", splitted[2]);
            Assert.AreEqual("1.3e-21", splitted[3]);
        }    
    
        /// <summary>
        /// Simulate a split statement and check whether no exception is thrown.        
        /// </summary>
        [TestMethod]
        public void LexerSplitCorrectParsesOnlyWhiteSpacesTest()
        {
            // A statement made only of spaces yields an empty sequence rather than one empty token
            // or an exception.
            const string Statement = "     ";
            string[] splitted = Lexer.Split(Statement).ToArray();
            Assert.AreEqual(0, splitted.Length);            
        }

        /// <summary>
        /// Simulates a split statetement and checks whether correct exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "String parameter is not comleted")]
        public void LexerSplitThrowsOnNotCompletedParameterTest()
        {
            // The opening quote is never closed, so the trailing spaces would fall inside the
            // string; Split must throw instead of returning a partial token.
            const string Statement = "Call AutomatedProcedure \"Hello     ";            
            // There is no ToArray here: the test expects Split itself to throw, so this validation
            // must happen before Split returns and not during enumeration.
            Lexer.Split(Statement);
        }

        /// <summary>
        /// Simulates a split statetement and checks whether correct exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "Parameter is not consists from invalid symbols")]
        public void LexerSplitThrowsOnStartParameterWithInvalidSymbolTest()
        {
            // The question mark is rejected as the first character of an argument.
            const string Statement = "Call AutomatedProcedure ?2.0";
            Lexer.Split(Statement);
        }

        /// <summary>
        /// Simulates a split statetement and checks whether correct exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "Parameter is not consists from invalid symbols")]
        public void LexerSplitThrowsOnInvalidSymbolInParameterTest()
        {
            // Here the question mark sits between digits, so the whole argument is checked, not
            // just its first character.
            const string Statement = "Call AutomatedProcedure 2?0";
            Lexer.Split(Statement);
        }

        /// <summary>
        /// Simulates a split statetement and checks whether correct exception
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "Parameter is not consists from invalid symbols")]
        public void LexerSplitThrowsOnIncorrectStringParameterTest()
        {
            // A closing quote must be followed by whitespace or the end of the statement; World
            // directly after it is rejected instead of becoming a separate token.
            const string Statement = "Call AutomatedProcedure \"Hello\"World";
            Lexer.Split(Statement);
        }
    }     
}
