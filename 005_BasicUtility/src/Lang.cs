/*
 * Translates the text of WinForms forms and controls from an XML resource document. The type
 * initializer loads res.xml from the executing assembly's folder when it exists, and Init can
 * replace it later. FormCultureLanguage walks a form's controls, recursing into containers through
 * CtrlCultureLanguage and into ToolStrip items through CollectionCultureLanguage. Every lookup
 * goes through GetResource, which finds a root child whose name attribute matches the form name,
 * then the child of that node whose name matches the control name.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace BasicUtility
{
    public class Lang
    {
        static XmlDocument resDoc;
        public static string PRODUCT_NAME;

        static Lang()
        {
            resDoc = new XmlDocument();
            PRODUCT_NAME = "DalvoTro Point";

            System.Reflection.Assembly curAsm = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(curAsm.Location);
            var filePath = fileInfo.DirectoryName + @"\res.xml";

            // When the file is absent, resDoc stays empty, DocumentElement is null, and
            // GetResource returns each default unchanged.
            if (System.IO.File.Exists(filePath))
            {
                resDoc.Load(filePath);
            }
        }

        /// <summary>
        /// XmlDocument.Load treats its argument as a file path or URI, not XML text, and the loaded
        /// content replaces whatever was loaded before.
        /// </summary>
        public static void Init(string strXml)
        {
            resDoc.Load(strXml);
        }

        /// <summary>
        /// The default passed to GetResource is empty, so when resDoc has content, any control with
        /// no matching entry gets its text set to "".
        /// </summary>
        public static void FormCultureLanguage(Form formObj)
        {
            formObj.Text = GetResource(formObj.Name, formObj.Name);

            foreach (Control ctrlObj in formObj.Controls)
            {
                // The match is on the exact runtime type name, so subclasses such as MenuStrip,
                // StatusStrip or custom Button types fall through and are left untouched.
                switch (ctrlObj.GetType().Name)
                {
                    case "Panel":
                    case "GroupBox":
                        ctrlObj.Text = GetResource(formObj.Name, ctrlObj.Name);
                        CtrlCultureLanguage(ctrlObj, formObj.Name);
                        break;
                    case "Label":
                    case "CheckBox":
                    case "Button":
                    case "RadioButton":
                    case "LinkLabel":
                        ctrlObj.Text = GetResource(formObj.Name, ctrlObj.Name);
                        break;
                    case "ToolStrip":
                        ToolStrip tlStrip = (ToolStrip)ctrlObj;
                        ctrlObj.Text = GetResource(formObj.Name, ctrlObj.Name);
                        CollectionCultureLanguage(tlStrip.Items, formObj.Name);
                        break;
                }
            }
        }

        /// <summary>
        /// Recurses into drop-down items, so nested menu entries are looked up under the same form
        /// name.
        /// </summary>
        public static void CollectionCultureLanguage(ToolStripItemCollection ctrlObj, string formName)
        {
            foreach (ToolStripItem ctrlItem in ctrlObj)
            {
                ctrlItem.Text = GetResource(formName, ctrlItem.Name);
                if (ctrlItem is ToolStripDropDownItem)
                {
                    CollectionCultureLanguage(((ToolStripDropDownItem)ctrlItem).DropDownItems, formName);
                }
            }
        }

        static void CtrlCultureLanguage(Control ctrlObj, string formName)
        {
            foreach (Control ctrlItem in ctrlObj.Controls)
            {
                switch (ctrlItem.GetType().Name)
                {
                    case "Panel":
                    case "GroupBox":
                        ctrlItem.Text = GetResource(formName, ctrlItem.Name);
                        CtrlCultureLanguage(ctrlItem, formName);
                        break;
                    case "Label":
                    case "CheckBox":
                    case "Button":
                    case "RadioButton":
                    case "LinkLabel":
                        ctrlItem.Text = GetResource(formName, ctrlItem.Name);
                        break;
                }
            }
        }

        /// <summary>
        /// If nothing is loaded, the default comes back without %p substitution. If the frame or
        /// tag is missing, the default is returned with %p replaced.
        /// </summary>
        public static string GetResource(string frameName, string tagName, string value = "")
        {
            if (resDoc.DocumentElement == null)
            {
                return value;
            }

            string msg = value;

            XmlNode frame = null;
            // Every child of the root and of the matched frame needs a name attribute; otherwise
            // GetNamedItem returns null and reading Value throws.
            foreach (XmlNode fn in resDoc.DocumentElement.ChildNodes)
            {
                if (fn.Attributes.GetNamedItem("name").Value == frameName)
                {
                    frame = fn;
                    break;
                }
            }

            if (frame == null)
            {
                msg = msg.Replace("%p", PRODUCT_NAME);
                return msg;
            }

            foreach (XmlNode n in frame.ChildNodes)
            {
                if (n.Attributes.GetNamedItem("name").Value == tagName)
                {
                    // Turns the two-character sequence backslash-n stored in the XML into a real
                    // line break.
                    msg = n.InnerText.Replace("\\n", "\n");
                    break;
                }
            }

            msg = msg.Replace("%p", PRODUCT_NAME);
            return msg;
        }
    }
}
