/*
 * Wraps the CommandLine parsing library so options can be given Windows-style. Every argument
 * starting with a slash is rewritten before parsing: a short one like /v becomes -v and a longer
 * one like /output becomes --output, while other arguments pass through unchanged. One overload
 * maps the parse result to a caller-chosen value through success and failure callbacks. One
 * returns the parsed options object or the default value. One returns the raw parser result
 * together with the value following --MOUTPUT. The overloads that build their own Parser collect
 * help and error text in a StringWriter handed back through an out parameter.
 */
using CommandLine; 
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace belnelix.Helper
{
    public class CommandLineParserHelper
    {
        /// <summary>
        /// 解析参数选项
        /// </summary>
        /// <param name="args"></param>
        /// <param name="parsedFunc"></param>
        /// <param name="notParsedFunc"></param>
        /// <param name="helpWriter"></param>
        /// <param name="ignoreUnknownArguments"></param>
        /// <returns></returns>
        public static TResult ParseArgumentsEx<TOption, TResult>(IEnumerable<string> args,
            Func<TOption, TResult> parsedFunc,
            Func<IEnumerable<Error>, TResult> notParsedFunc,
            out StringWriter helpWriter,
            bool ignoreUnknownArguments = true)
        { 
            var helps = new StringWriter();

            List<string> args_ex = new List<string>();
            // x.Length <= 2 covers a bare slash and one-letter names: "/" becomes "-", "/h"
            // becomes "-h", and "/help" becomes "--help". A null args leaves the list empty, so
            // the parser sees no arguments.
            args?.ToList().ForEach(x => { args_ex.Add(x.StartsWith(@"/") ? (x.Length <= 2 ? x.Replace(@"/", @"-") : @"--" + x.Substring(1)) : x); });

            // With ignoreUnknownArguments at its default true, unrecognised options do not fail
            // the parse. Help and error text is written to helps.
            ParserResult<TOption> arguResult = new Parser(@with =>
            {
                @with.IgnoreUnknownArguments = ignoreUnknownArguments;
                @with.HelpWriter = helps;
            }).ParseArguments<TOption>(args_ex);

            helpWriter = helps;

            // Exactly one callback runs: parsedFunc with the options on success, or notParsedFunc
            // with the errors otherwise.
            return arguResult.MapResult(
                 (TOption opt) => parsedFunc(opt),
                 (IEnumerable<Error> err) => notParsedFunc(err));
        }

        /// <summary>
        /// 解析参数选项
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static TOption ParseToOption<TOption> (IEnumerable<string> args)
        {
            List<string> args_ex = new List<string>();
            args?.ToList().ForEach(x => { args_ex.Add(x.StartsWith(@"/") ? (x.Length <= 2 ? x.Replace(@"/", @"-") : @"--" + x.Substring(1)) : x); });

            // Uses the library's default parser, so unlike the other overloads unknown arguments
            // are not ignored and no help text is captured here.
            ParserResult<TOption> arguResult = CommandLine.Parser.Default.ParseArguments<TOption>(args_ex);

            // Any result other than Parsed makes the cast null, giving default(TOption), which is
            // null for a class options type.
            Parsed<TOption> valueObj = arguResult as Parsed<TOption>;
            return valueObj == null ? default(TOption) : valueObj.Value;
        }


        /// <summary>
        /// 获取参数输出目录
        /// </summary>
        /// <param name="args"></param>
        /// <param name="helpWriter"></param>
        /// <param name="outputDir"></param>
        /// <param name="ignoreUnknownArguments"></param>
        /// <returns></returns>
        public static ParserResult<TOption> ParseArgumentsEx<TOption>(IEnumerable<string> args,
            out StringWriter helpWriter, out string outputDir,
            bool ignoreUnknownArguments = true)
        { 
            var helps = new StringWriter();

            List<string> args_ex = new List<string>();
            args?.ToList().ForEach(x => { args_ex.Add(x.StartsWith(@"/") ? (x.Length <= 2 ? x.Replace(@"/", @"-") : @"--" + x.Substring(1)) : x); });

            ParserResult<TOption> arguResult = new Parser(@with =>
            {
                @with.IgnoreUnknownArguments = ignoreUnknownArguments;
                @with.HelpWriter = helps;
            }).ParseArguments<TOption>(args_ex);

            helpWriter = helps;

            outputDir = string.Empty;
            // The search runs on the rewritten list, so /MOUTPUT and --moutput both match
            // regardless of case. For ["/MOUTPUT", "logs"] index 0 is found and outputDir becomes
            // logs. If the flag is the last argument or absent, outputDir stays empty.
            var indexVal = args_ex?.ToList().FindIndex(x => x.Equals("--MOUTPUT", StringComparison.CurrentCultureIgnoreCase));
            if (indexVal != null && indexVal >= 0 && indexVal < args_ex.Count() - 1)
            {
                outputDir = args_ex?.ToList()[(int)indexVal + 1];
            }
            return arguResult;
        }
    }
}
