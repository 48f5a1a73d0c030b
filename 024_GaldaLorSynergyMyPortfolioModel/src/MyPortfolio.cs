/*
 * Serializable root holding a collection of projects; its version is written as an XML attribute,
 * not an element.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    [Serializable]
    public class MyPortfolio
    {
        public ObservableCollection<Project> Projects { get; set; }

        [XmlAttribute]
        public string Version { get; set; }
    }
}
