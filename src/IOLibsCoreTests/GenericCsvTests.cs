/*
 * Exercises GenericCsvDocument with MSTest. Each write test builds a new document, adds fields
 * with AddField and sometimes AddNewLine, calls WriteDataToFile, and then reads the file back to
 * compare it character for character with an expected string. The three dictionaries share one set
 * of case-name keys and map each case to its raw input, its expected text with quote padding on,
 * and its expected text with padding off. Most write tests first delete the shared file at
 * _fileName, so a file left by an earlier test cannot change the overwrite behaviour or the
 * content check. The expected strings put the separator after every field, including the last, and
 * no line break at the end of the file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace IOLibs.Test
{
    /// <summary>
    /// MSTest creates a new instance of this class for each test method, so the document field and
    /// the dictionaries start fresh in every test. Only the files on disk, at _fileName and under
    /// ./NewFolder, carry over between tests.
    /// </summary>
    [TestClass]
    public class GenericCsvTests
    {
        /// <summary>
        /// These named booleans fill the last two arguments of WriteDataToFile so each call reads
        /// clearly: the third turns double-quote padding on or off, and the fourth allows or
        /// refuses replacing an existing file.
        /// </summary>
        private const bool _overwriteFile = true;
        private const bool _doNOToverwriteFile = false;
        private const bool _useDoubleQuotaPadding = true;
        private const bool _doNOTuseDoubleQuotaPadding = false;
        /// <summary>
        /// Passed as the second argument of WriteDataToFile. The expected text puts this same
        /// character after every written field, so ";" gives "Test;Test;" where "," gives
        /// "Test,Test,".
        /// </summary>
        private const char _separatorCharSemiColon = ';';
        private const char _separatorCharComma = ',';
        /// <summary>
        /// This path is relative, so it resolves against the working directory of the test run. The
        /// folder test strips the leading ".\" with Substring(2), leaving "GenericCsvTestData.csv"
        /// to place under ./NewFolder.
        /// </summary>
        private const string _fileName = @".\GenericCsvTestData.csv";
        /// <summary>
        /// Each test reassigns this field before use, so no document state passes from one test to
        /// another.
        /// </summary>
        private GenericCsvDocument _genericCsvDocumentToTest;

        /// <summary>
        /// Raw values handed to AddField, keyed by the case-name constants below. The
        /// "AlreadyPadded" entries hold the same text already wrapped in double quotes. They check
        /// that an already quoted field is not wrapped a second time and that its outer quotes are
        /// not doubled.
        /// </summary>
        private readonly Dictionary<string, string> _dataFieldsBeforePadding = new Dictionary<string, string>()
        {
            {SingleWord, "Test"}, {WhitespaceEmbedded, "Test mellanslag"}, {WhitespaceTrailing, "  MellanslagFöreOchEfter  "}, 
            {WhitespaceTrailingAlreadyPadded, "\"  MellanslagFöreOchEfter  \""}, {QuotesSurrounding, "\"Test\""}, 
            {QuotesEmbedded, "Test\"EmbeddedQuotas\"Test"}, {BrokenQuotesBeginning, "\"Test"}, {BrokenQuotesEnd, "Test\""}, {Comma, "one,two"},
            {CommaAlreadyPadded, "\"one,two\""}, {LineBreakEmbedded, "LineOne\nLineTwo"}, {LineBreakEmbeddedAlreadyPadded, "\"LineOne\nLineTwo\""},
            {EmptyString, ""}
        };

        /// <summary>
        /// Expected written form when padding is on. "Test" stays as it is because nothing in it
        /// needs quoting, while "Test mellanslag" becomes "\"Test mellanslag\"".
        /// "Test\"EmbeddedQuotas\"Test" has each quote doubled but gets no outer quotes, and
        /// "\"Test" becomes "\"\"Test". LineBreakEmbeddedAlreadyPadded maps to exactly its input
        /// text.
        /// </summary>
        private readonly Dictionary<string, string> _dataFieldsAfterPadding = new Dictionary<string, string>()
        {
            {SingleWord, "Test"}, {WhitespaceEmbedded, "\"Test mellanslag\""}, {WhitespaceTrailing, "\"  MellanslagFöreOchEfter  \""}, 
            {QuotesEmbedded, "Test\"\"EmbeddedQuotas\"\"Test"}, {QuotesSurrounding, "\"Test\""}, {BrokenQuotesBeginning, "\"\"Test"}, 
            {BrokenQuotesEnd, "Test\"\""}, {Comma, "\"one,two\""}, {LineBreakEmbedded, "\"LineOne\nLineTwo\""}, {LineBreakEmbeddedAlreadyPadded, "\"LineOne\nLineTwo\""}
        };

        /// <summary>
        /// Expected written form when padding is off. For the keys the tests read from it
        /// (WhitespaceEmbedded, Comma and LineBreakEmbedded), the value equals the raw input, so
        /// the field is expected to be written without any change.
        /// </summary>
        private readonly Dictionary<string, string> _dataFieldsNoPadding = new Dictionary<string, string>()
        {
            {SingleWord, "Test"}, {WhitespaceEmbedded, "Test mellanslag"}, {WhitespaceTrailing, "  MellanslagFöreOchEfter  "}, 
            {QuotesEmbedded, "Test \"\"Embedded Quotas\"\" Test"}, {QuotesSurrounding, "\"Test\""}, {Comma, "one,two"}, {LineBreakEmbedded, "LineOne\nLineTwo"}
        };



        /// <summary>
        /// These case-name keys are shared by all three dictionaries. Reading a key that a
        /// dictionary lacks throws KeyNotFoundException, so a new case needs an entry in every
        /// dictionary a test reads it from.
        /// </summary>
        private const string SingleWord = "SingleWord";
        private const string WhitespaceEmbedded = "WhitespaceEmbedded";
        private const string WhitespaceTrailing = "WhitespaceTrailing";
        private const string WhitespaceTrailingAlreadyPadded = "WhitespaceTrailingAlreadyPadded";
        private const string QuotesSurrounding = "QuotesSurrounding";
        private const string QuotesEmbedded = "QuotesEmbedded";
        private const string BrokenQuotesBeginning = "BrokenQuotesBeginning";
        private const string BrokenQuotesEnd = "BrokenQuotesEnd";
        private const string Comma = "Comma";
        private const string CommaAlreadyPadded = "CommaAlreadyPadded";
        private const string LineBreakEmbedded = "LineBreakEmbedded";
        private const string LineBreakEmbeddedAlreadyPadded = "LineBreakEmbeddedAlreadyPadded";
        private const string EmptyString = "EmptyString";

        /// <summary>
        /// Runs before each test but does nothing. Every test creates its own document and clears
        /// the file itself.
        /// </summary>
        [TestInitialize]
        public void OnSetup()
        {
        }

        #region AddData

            /// <summary>
            /// The AddData tests assert nothing and write nothing. They pass as long as AddField or
            /// AddNewLine throws no exception for that kind of input.
            /// </summary>
            [TestMethod]
            public void AddDataToMemory()
            {
                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);
            }


            [TestMethod]
            public void AddDataEmbeddedWithWhitespaceToMemory()
            {
                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[WhitespaceEmbedded]);
            }

            [TestMethod]
            public void AddDataWithTrailingWhitespacesToMemory()
            {
                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[WhitespaceTrailing]);
            }

            [TestMethod]
            public void AddDataWithLinebreakToMemory()
            {
                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[LineBreakEmbedded]);
            }

            [TestMethod]
            public void AddDataWithSeparatorCharToMemory()
            {
                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[Comma]);
            }

            [TestMethod]
            public void AddDataWithDoubleQuotasToMemory()
            {
                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[QuotesSurrounding]);
            }

            /// <summary>
            /// An empty string must be accepted as a field without throwing.
            /// </summary>
            [TestMethod]
            public void AddEmptyStringFieldToMemory()
            {
                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[EmptyString]);
            }

            /// <summary>
            /// AddNewLine is called on a document that has no fields yet, and it must not throw.
            /// </summary>
            [TestMethod]
            public void AddNewLine()
            {
                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddNewLine();
            }
        #endregion

        #region WriteToFile
            /// <summary>
            /// Each name in the list must make WriteDataToFile throw CsvException. If a name is
            /// written without error, Assert.Fail throws AssertFailedException, which the
            /// CsvException catch does not swallow, so the test fails.
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_NoFileOnDisk_InvalidFilename()
            {
                // "C:\0" holds a null character, and "." names a directory. PadLeft(360, 'A') on
                // the three-character "C:\" gives 357 'A's followed by "C:\", a 360-character
                // name.
                var invalidFilenames = new List<string> { "", "C:\0", ".", "C:\\".PadLeft(360, 'A') };

                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);

                foreach (var filename in invalidFilenames)
                {
                    try
                    {
                        _genericCsvDocumentToTest.WriteDataToFile(filename, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                        Assert.Fail("Expected exception not received.");
                    }
                    catch (CsvException) { }
                }
            }


            /// <summary>
            /// Deletes the target folder first and then expects WriteDataToFile to create both the
            /// folder and the file.
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_NoFolderOrFileOnDisk()
            {
                var fileName = _fileName.Substring(2);
                var filePath = @"./NewFolder/" + fileName;
                // Directory.Delete without the recursive flag removes the folder only when it is
                // empty. That holds when the cleanup at the end of this test ran.
                if (Directory.Exists(@"./NewFolder")) Directory.Delete(@"./NewFolder");

                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsAfterPadding[SingleWord]);

                _genericCsvDocumentToTest.WriteDataToFile(filePath, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                Assert.IsTrue(File.Exists(filePath));

                // The padded and raw values of SingleWord are both "Test", so the file must hold
                // exactly "Test,".
                CompareFileContentWithPattern(filePath, _dataFieldsBeforePadding[SingleWord] + ",");

                //Cleanup!
                File.Delete(filePath);
                // The file is removed first so that this non-recursive delete finds an empty
                // folder, which lets the next run start without the folder.
                Directory.Delete(@"./NewFolder");
            }

            /// <summary>
            /// CreateTestFile leaves an empty file at the path, so the write must take the
            /// overwrite path. The file then holds "Test,".
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_OverwriteExistingFile()
            {
                RemoveExistingFile();
                CreateTestFile(_fileName);

                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);

                _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                Assert.IsTrue(File.Exists(_fileName));

                CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[SingleWord] + ',');
            }

            /// <summary>
            /// With overwrite set to false and a file already present, CsvException is expected.
            /// The file's content is not checked.
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_DoNOTOverwriteExistingFile()
            {
                RemoveExistingFile();
                CreateTestFile(_fileName);

                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);

                try
                {
                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _doNOToverwriteFile);
                    Assert.Fail("Expected exception not received.");
                }
                catch (CsvException) { }
            }

            /// <summary>
            /// A document with no fields must still produce a file, and that file must have zero
            /// characters. Any() on the string enumerates its characters, so one stray separator or
            /// line break fails the test.
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_EmptyFile()
            {
                RemoveExistingFile();

                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);

                Assert.IsTrue(File.Exists(_fileName));

                using (var reader = new StreamReader(_fileName))
                {
                    //Check that it is empty!
                    if (reader.ReadToEnd().Any()) Assert.Fail("File should be empty");
                }
            }
        #endregion

        #region Separator
            /// <summary>
            /// Two fields give "Test,Test,", with a separator after each field including the last.
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_StandardSeparator()
            {
                RemoveExistingFile();

                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);

                _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                Assert.IsTrue(File.Exists(_fileName));

                CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[SingleWord] + "," +
                                                         _dataFieldsAfterPadding[SingleWord] + ",");
            }

            /// <summary>
            /// The same two fields with ';' must give "Test;Test;", so the separator comes from the
            /// argument and not from a fixed comma.
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_NonStandardSeparator()
            {
                RemoveExistingFile();

                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);

                _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharSemiColon, _useDoubleQuotaPadding, _overwriteFile);
                Assert.IsTrue(File.Exists(_fileName));

                CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[SingleWord] + ";" +
                                                         _dataFieldsAfterPadding[SingleWord] + ";");
            }
        #endregion

        #region Padding

            #region Embedded whitespace
                /// <summary>
                /// "Test mellanslag" contains a space, so with padding on it is expected wrapped as
                /// "\"Test mellanslag\",".
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_EmbeddedWhitespace_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[WhitespaceEmbedded]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[WhitespaceEmbedded] + ",");
                }

                /// <summary>
                /// The input is already quoted, and the expected value
                /// AfterPadding[WhitespaceTrailing] is the same text as the input. So the field
                /// must be written once-quoted, with no extra pair of quotes and no doubling of its
                /// own outer quotes.
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_EmbeddedWhitespaceAlreadyPadded_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[WhitespaceTrailingAlreadyPadded]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[WhitespaceTrailing] + ",");
                }

            /// <summary>
            /// With padding off, the space does not cause quoting, and the file must read "Test
            /// mellanslag,".
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_EmbeddedWhitespace_DoNOTpadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[WhitespaceEmbedded]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _doNOTuseDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsNoPadding[WhitespaceEmbedded] + ",");
                }
            #endregion

            #region Trailing whitespace
                /// <summary>
                /// Leading and trailing spaces are kept, and the whole field is wrapped, giving "\"
                /// MellanslagFöreOchEfter  \",".
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_TrailingWhitespace_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[WhitespaceTrailing]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[WhitespaceTrailing] + ",");
                }

                /// <summary>
                /// With padding off, the surrounding spaces are kept and no quotes are added. The
                /// expected text is compared against the raw input itself.
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_TrailingWhitespace_DoNOTpadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[WhitespaceTrailing]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _doNOTuseDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsBeforePadding[WhitespaceTrailing] + ",");
                }
            #endregion

            #region Embedded double quotas
                /// <summary>
                /// A field that both starts and ends with a quote is treated as already padded.
                /// "\"Test\"" is written as "\"Test\"," and not with its quotes doubled.
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_SurroundingQuotes_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[QuotesSurrounding]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[QuotesSurrounding] + ",");
                }

            /// <summary>
            /// With padding off, the quoted field is also written exactly as given, giving
            /// "\"Test\",".
            /// </summary>
            [TestMethod]
                public void WriteMemoryToDisk_SurroundingQuotes_DoNOTpadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[QuotesSurrounding]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _doNOTuseDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsBeforePadding[QuotesSurrounding] + ",");
                }
            #endregion

            #region Quotas Escaping

                /// <summary>
                /// Each embedded quote is doubled, but no outer quotes are added, because the field
                /// has no space, separator or line break. The result is
                /// "Test\"\"EmbeddedQuotas\"\"Test,".
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_EmbeddedQuote_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[QuotesEmbedded]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[QuotesEmbedded] + ",");
                }

                /// <summary>
                /// A single leading quote does not count as padding. It is doubled like an embedded
                /// quote, so "\"Test" is written as "\"\"Test,".
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_OnlyQuoteAtTheBeginning_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[BrokenQuotesBeginning]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[BrokenQuotesBeginning] + ",");
                }

                /// <summary>
                /// A single trailing quote is handled the same way, so "Test\"" is written as
                /// "Test\"\",".
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_OnlyQuoteAtTheEnd_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[BrokenQuotesEnd]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[BrokenQuotesEnd] + ",");
                }
            #endregion

            #region Separator in Field
                /// <summary>
                /// A field that contains the separator character is wrapped, giving "\"one,two\",".
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_Comma_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[Comma]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[Comma] + ",");
                }

                /// <summary>
                /// The input is already wrapped, and it is expected to match the Comma case
                /// exactly, "\"one,two\",", rather than gaining a second layer of quotes.
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_CommaAlreadyPadded_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[CommaAlreadyPadded]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[Comma] + ",");
                }

                /// <summary>
                /// With padding off, the field is written as raw "one,two," even though it contains
                /// the separator.
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_Comma_DoNOTpadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[Comma]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _doNOTuseDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsNoPadding[Comma] + ",");
                }
            #endregion

            #region Line Break in Field
                /// <summary>
                /// A "\n" inside the field triggers wrapping, so the line break ends up inside
                /// quotes: "\"LineOne\nLineTwo\",".
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_LineBreakEmbedded_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[LineBreakEmbedded]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[LineBreakEmbedded] + ",");
                }

                /// <summary>
                /// Already wrapped input with a line break is written unchanged, quoted once.
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_LineBreakAlreadyPadded_PadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[LineBreakEmbeddedAlreadyPadded]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[LineBreakEmbeddedAlreadyPadded] + ",");
                }

                /// <summary>
                /// With padding off, the embedded "\n" is written raw, followed by the separator.
                /// </summary>
                [TestMethod]
                public void WriteMemoryToDisk_LineBreak_DoNOTpadWithDoubleQuotas()
                {
                    RemoveExistingFile();

                    _genericCsvDocumentToTest = new GenericCsvDocument();
                    _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[LineBreakEmbedded]);

                    _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _doNOTuseDoubleQuotaPadding, _overwriteFile);
                    Assert.IsTrue(File.Exists(_fileName));

                    CompareFileContentWithPattern(_fileName, _dataFieldsNoPadding[LineBreakEmbedded] + ",");
                }
            #endregion
        #endregion

        #region Other

            /// <summary>
            /// AddNewLine between two fields must give "Test,\nTest,". The line break follows the
            /// first field's separator, and a bare "\n" is expected, so writing "\r\n" would fail
            /// the exact comparison.
            /// </summary>
            [TestMethod]
            public void WriteMemoryToDisk_ExplicitLineBreakBetweenFields_PadWithDoubleQuotas()
            {
                RemoveExistingFile();

                _genericCsvDocumentToTest = new GenericCsvDocument();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);
                _genericCsvDocumentToTest.AddNewLine();
                _genericCsvDocumentToTest.AddField(_dataFieldsBeforePadding[SingleWord]);

                _genericCsvDocumentToTest.WriteDataToFile(_fileName, _separatorCharComma, _useDoubleQuotaPadding, _overwriteFile);
                Assert.IsTrue(File.Exists(_fileName));

                CompareFileContentWithPattern(_fileName, _dataFieldsAfterPadding[SingleWord] + ",\n" +
                                                         _dataFieldsAfterPadding[SingleWord] + ",");
            }
        #endregion

        #region HelperMethods

            /// <summary>
            /// Reads the whole file and compares it with string.Equals, which is an ordinal,
            /// case-sensitive match. Any extra character, such as a trailing line break, a missing
            /// separator or a different line ending, fails the test.
            /// </summary>
            private void CompareFileContentWithPattern(string filename, string comparisonString)
            {
                using (var reader = new StreamReader(filename))
                {
                    if (!reader.ReadToEnd().Equals(comparisonString))
                        Assert.Fail("File is not matching expected pattern.");
                }
            }

            /// <summary>
            /// File.Create returns an open FileStream. Disposing it at once releases the handle,
            /// leaving an empty file that WriteDataToFile can then open.
            /// </summary>
            private void CreateTestFile(string fileName)
            {
                using (File.Create(fileName))
                {
                }
            }

            /// <summary>
            /// File.Delete does not throw when the file is absent, so tests can call this first
            /// whether or not an earlier test left the file. It touches only _fileName and not
            /// ./NewFolder.
            /// </summary>
            private void RemoveExistingFile()
            {
                File.Delete(_fileName);
            }
        #endregion
    }
}
