/*
 * One pattern that splits each options line into an option name and a value; the sample lines
 * above the pattern are regex comments.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class Options
    {
        /// <summary>
        /// The pattern has no anchors, and neither option nor value may start with '='. An optional
        /// bracketed note such as '(value might be overwritten in takeover)' is consumed.
        /// 'autologout.console.timeout   60' gives option 'autologout.console.timeout' and value
        /// '60'. value is a single token, so 'FCP SRAM DUMP' yields 'FCP'.
        /// </summary>
        public static readonly Regex OptionsMatcher =
            new Regex(
                @"# Test data: http://asup-archive.example/asupdw/asupEmails/20090101/AE200901015/OPTIONS
            #===== OPTIONS =====
            #auditlog.enable              on         (value might be overwritten in takeover)
            #auditlog.max_file_size       10000000   (value might be overwritten in takeover)
            #autologout.console.enable    on         (value might be overwritten in takeover)
            #autologout.console.timeout   60         (value might be overwritten in takeover)
            #autologout.telnet.enable     on         (value might be overwritten in takeover)
            #autologout.telnet.timeout    60         (value might be overwritten in takeover)
            #autosupport.cifs.verbose     off        
            #autosupport.content          complete   
            #autosupport.doit             FCP SRAM DUMP 
            #autosupport.enable           on         
            #autosupport.from             filer01@customer.example 
            
            (?<option>[^=]\S+)
            \s*(?<value>[^=]\S+)
            (\s*\((\S+\s)+\S+\))?", RegexOptions.IgnorePatternWhitespace);
    }
}
