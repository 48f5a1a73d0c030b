using System.Text.RegularExpressions;


namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    /// <summary>
    /// Regular expressions used by the SysConfigM parser.
    /// </summary>
    public static class SysConfigM
    {
        /// <summary> Colon as delimiter for the SysConfigM shelf info. </summary>
        public static readonly Regex LineSplitter = new Regex(@"# SYSCONFIG-M
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090101/AE200901015/SYSCONFIG-M
            # 
            #!System Serial Number!30010781!
            #!Model Name!FAS6080!
            #!System ID!0118059971!
            #!Kernel version!GaldaLor Release 7.2.4P5: Thu Feb 21 15:28:30 PST 2008!
            #!Mother Board!G7JUE2AJ110049!NOT SET!C0!
            #!IO Board!G7JBW2AJ090003!000-00000!A0!
            #!Front Panel!G7JBZ2AJ090105!443-00004!D1!
            #!Onboard Fcal!G7JMK2AJ110011!111-00380!A0!
            #!CPU Board!G7JUE2AJ110049!1!C0!
            #!PS1!57868!2!G8!
            #!DIMM1!51-45-0808-06014C11!72D256320HBR6C!
            #!RLM Controller!448645!110-00057!D0!
            #!SFP Transceiver!PD726TH!FINISAR CORP. FTLF8524P2BNV!A!
            #!GaldaLor ATA/IDE Adapter!STEC    NACF1GM1U-B11!7/07!0i.0!
            #!NVRAM6!619459!!G0!
            #!QLogic QLE2464 Quad-port 4Gb FC!GFC0719P68284!!3!
            #!Disk Serial Number!VAVX1LDA!X276_HPYTA288F10!!
            #!Disk Serial Number!Failed!!!
            #!LSI Logic 949E (LSI7404EP-LC)!P314861108!!A.1!
            #!SFP Transceiver!C806RR091!PICOLIGHT PLRXPL-VE-SG4-26!1!
            #
            # Aside from the headers, the format seems to be:
            # !ItemID!SerialNumber!Model!Firmware!
            #
            # And now, after fourty lines of comments, I'm proud to present  
            # the regular expression itself:
            !", RegexOptions.IgnorePatternWhitespace);

        /// <summary> look for the DS14-Mk2-FC info. </summary>
        /// <remarks> Sample data:  DS14-Mk2-FC-Pwr-Supply or DS14-Mk2-FC </remarks>
        public static readonly Regex ShelfIdentifierMatcher = new Regex(@"# SYSCONFIG-M shelf
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090101/AE200901015/SYSCONFIG-M
            # Also: http://asup-archive.example/asupdw/asupEmails/20090101/AE200901016/SYSCONFIG-M
            #
            # DS12-ESAS
            # DS12-ESAS-Pwr-Supply
            # DS14-Mk2-AT
            # DS14-Mk2-AT-LRC
            # DS14-Mk2-AT-Pwr-Supply
            # DS14-Mk2-FC
            # DS14-Mk2-FC-LRC
            # DS14-Mk2-FC-Pwr-Supply
            # DS14-Mk4-FC
            # DS14-Mk4-FC-LRC
            # DS14-Mk4-FC-Pwr-Supply
            # DS20-ESAS
            # DS20-ESAS-Pwr-Supply
            # DiskShelf14
            # DiskShelf14-HA
            # DiskShelf14-HA-LRC
            # DiskShelf14-HA-Pwr-Supply
            # DiskShelf14-LRC
            # DiskShelf14-Pwr-Supply
            #
            # compulsory: shelf model
            (?<shelf_model>
              (?:
                # Modern shelves, e.g. DS14-Mk2-AT
                (?:DS[0-9]+)
                ((?:-Mk(?:2|4))? # optional: -Mk2, -Mk4
                - # separator
                (?<shelf_type>AT|FC|ESAS))?
              )|(?:
                # Older shelves, e.g. DiskShelf14
                (?:DiskShelf14(?:-HA)?)
              )
            )
            # optional: shelf part
            (?:
              - # separator
              (?<shelf_part>LRC|Pwr-Supply|SCM|ESH|MODULE|CABLE)
            )? # optional: -something", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Look for version number
        /// </summary>
        public static readonly Regex LookForSystemVersion = new Regex(@"^\s*(?:GaldaLor|Data\sONTAP)\sRelease\s(?<version>(\S+))(?<version_type>(\s+\S+)?):", RegexOptions.IgnorePatternWhitespace);
    }
}
