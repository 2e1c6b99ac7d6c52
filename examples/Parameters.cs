/*
 * Builds a ParameterDictionary from name=value arguments, prints it serialized, then prints the
 * value under the first argument's name in upper case.
 */
#:project ../003_CaldarelEquinox/src/Caldarel.Equinox/Caldarel.Equinox.csproj
using Caldarel.Equinox.Mime.Collections;

var parameters = new ParameterDictionary();
foreach (var argument in args) {
    // Splits at the first '=' only, so a value may itself hold '='.
    var pair = argument.Split('=', 2);
    parameters.Add(pair[0], pair[1]);
}
Console.WriteLine(parameters.Serialize());
var key = args[0].Split('=')[0].ToUpperInvariant();
Console.WriteLine(key + ": " + parameters[key]);
