/*
 * Builds a three-row CSV document whose fields contain a comma, quotes and spaces, writes it
 * comma-separated with quoting and overwriting on, then prints the file, or the error and exit
 * code 1.
 */
using System;
using System.IO;
using IOLibs;

var fileName = args.Length > 0 ? args[0] : "example.csv";

var document = new GenericCsvDocument();
document.AddField("Name");
document.AddField("Comment");
document.AddNewLine();
document.AddField("Smith, John");
document.AddField("Says \"hello\"");
document.AddNewLine();
document.AddField("Doe");
document.AddField("two words");

try
{
    document.WriteDataToFile(fileName, ',', true, true);
}
catch (CsvException e)
{
    Console.WriteLine(e.Message);
    return 1;
}

Console.WriteLine(File.ReadAllText(fileName));
return 0;
