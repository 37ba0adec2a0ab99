/*
 * Keeps the add-in's record control in PowerPoint's user interface. SetPowerPointQat and
 * RemovePowerPointQat edit a saved quick access toolbar customization file.
 * CreateAddInRecordButton and RemoveAddInCommandBarButton add and delete controls on the Standard
 * command bar and the menu bar. The XML methods expect the toolbar's control list three FirstChild
 * steps below the root, and they mark the add-in's entry by its fsp:rec idQ and the root's
 * xmlns:fsp attribute. The command bar methods find controls by caption and treat a missing one as
 * nothing to delete.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Extensibility;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System.Xml;
using SymeRex.Properties;

namespace SymeRex
{
    public class AddIn
    {
        /// <summary>
        /// Returns false on any exception, such as a missing file, unreadable XML or a root lacking
        /// the expected first children, and returns true otherwise, whether or not anything
        /// changed. nVersion chooses the image: 12 gets a built-in image name, 14 or more gets the
        /// GetImage callback, and other values such as 11 or 13 get no image attribute.
        /// </summary>
        static public bool SetPowerPointQat(string fileName, int nVersion)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode node;
                XmlAttribute att;
                XmlElement ele;
                XmlAttribute att1;
                bool ElementCommit;
                bool ElementExist;

                doc.Load(fileName);

                // Any edit below sets this flag; the file is written only when it is true, so a
                // file already in the wanted shape is left as it was.
                ElementCommit = false;
                node = doc.DocumentElement.FirstChild.FirstChild.FirstChild;
                // An empty second level gets a new sharedControls element, so the scans below
                // always have a list to work on.
                if (node == null)
                {
                    node = doc.CreateElement("mso:sharedControls", doc.DocumentElement.NamespaceURI);
                    doc.DocumentElement.FirstChild.FirstChild.AppendChild(node);
                    ElementCommit = true;

                }
                //避免衝突
                foreach (XmlNode c in node.ChildNodes)
                {
                    if (c.Attributes["idQ"] != null)
                    {
                        if (c.Attributes["idQ"].InnerText == "x1:rec")
                        {
                            // Only the first x1:rec control is removed, along with the root's
                            // xmlns:x1 declaration; the break matters because the child list has
                            // just changed under the enumerator.
                            node.RemoveChild(c);
                            doc.DocumentElement.RemoveAttribute("xmlns:x1");
                            ElementCommit = true;
                            break;

                        }
                    }
                }

                // An fsp declaration with any other value is rewritten, so the fsp prefix maps to
                // the same value that the new control uses.
                att = doc.DocumentElement.Attributes["xmlns:fsp"];
                if (att != null)
                {
                    if (att.InnerText != "SydeToPPT.Connect")
                    {
                        att.InnerText = "SydeToPPT.Connect";
                        ElementCommit = true;
                    }
                }

                ElementExist = false;
                // Looking for fsp:rec first keeps repeated runs from adding a second copy.
                foreach (XmlNode c in node.ChildNodes)
                {
                    if (c.Attributes["idQ"] != null)
                    {
                        if (c.Attributes["idQ"].InnerText == "fsp:rec")
                        {
                            ElementExist = true;
                            break;

                        }
                    }
                }
                if (ElementExist == false)
                {
                    // Created in the parent's namespace, so it sits in the same mso namespace as
                    // its siblings.
                    ele = doc.CreateElement("mso:control", node.NamespaceURI);
                    ele.SetAttribute("idQ", "fsp:rec");
                    ele.SetAttribute("visible", "true");

                    if (nVersion == 12)
                    {
                        ele.SetAttribute("imageMso", "PersonaStatusBusy");
                    }
                    else if (nVersion >= 14)
                    {
                        ele.SetAttribute("getImage", "GetImage");
                    }


                    node.AppendChild(ele);

                    att1 = doc.CreateAttribute("xmlns:fsp");
                    att1.InnerText = "SydeToPPT.Connect";
                    // Declares the fsp prefix that the control's idQ uses, placing it as the
                    // root's first attribute.
                    doc.DocumentElement.Attributes.Prepend(att1);
                    ElementCommit = true;
                }
                if (ElementCommit == true)
                {
                    doc.Save(fileName);
                }
                return (true);
            }
            catch
            {
                return (false);
            }
        }

        /// <summary>
        /// Removes the first fsp:rec control and the root's xmlns:fsp, and saves only when such a
        /// control was found; nothing here catches errors, so failures from loading or navigating
        /// the file reach the caller.
        /// </summary>
        static public void RemovePowerPointQat(string fileName)
        {

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            XmlNode node = doc.DocumentElement.FirstChild.FirstChild.FirstChild;
            foreach (XmlNode c in node.ChildNodes)
            {
                if (c.Attributes["idQ"] != null)
                {
                    if (c.Attributes["idQ"].InnerText == "fsp:rec")
                    {
                        node.RemoveChild(c);
                        doc.DocumentElement.RemoveAttribute("xmlns:fsp");
                        // Saving and then breaking right away keeps the loop from going on over
                        // the changed child list.
                        doc.Save(fileName);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes any earlier buttons, adds a fresh one with the bitmap face and returns it; Click
        /// handlers attach to the returned object.
        /// </summary>
        static public Microsoft.Office.Core.CommandBarButton CreateAddInRecordButton(Microsoft.Office.Interop.PowerPoint.Application PptApp, ext_ConnectMode ConnectMode, COMAddIn AddInInst)
        {
            if (PptApp.CommandBars["Standard"].Visible == false)
            {
                PptApp.CommandBars["Standard"].Visible = true;
            }

            //刪除舊名稱的功能鈕
            try
            {
                // The indexer throws when no control has that caption, so each delete gets its own
                // try block and one miss does not stop the rest.
                PptApp.CommandBars["Standard"].Controls["DalvoTro Record"].Delete();
            }
            catch
            {

            }

            try
            {
                PptApp.CommandBars["Standard"].Controls["sydeto6 Record"].Delete();
            }
            catch
            {

            }

            try
            {
                PptApp.CommandBars["Standard"].Controls["SydeTo Record"].Delete();
            }
            catch
            {

            }

            // Deleting the same caption above first keeps repeated connects from stacking copies
            // of this button.
            Microsoft.Office.Core.CommandBarButton RecCommandButton = (Microsoft.Office.Core.CommandBarButton)PptApp.CommandBars["Standard"].Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, System.Type.Missing, "DalvoTro Record");
            // Draws the resource onto a blank bitmap of the same size, first cleared to ARGB 0
            // (fully transparent), so the face keeps its clear areas.
            Bitmap cpicSrc = new System.Drawing.Bitmap(Properties.Resources.Rec1.Width, Properties.Resources.Rec1.Height);
            using (Graphics gr = Graphics.FromImage(cpicSrc))
            {
                gr.Clear(Color.FromArgb(0));
                gr.DrawImage(Properties.Resources.Rec1, 0, 0);
            }

            // Replaces whatever the user had on the clipboard; PasteFace reads from there, so this
            // step must come before it.
            Clipboard.SetDataObject(cpicSrc);
            RecCommandButton.Caption = "DalvoTro Record";
            RecCommandButton.Tag = "DalvoTro Record";
            RecCommandButton.Style = MsoButtonStyle.msoButtonIcon;
            RecCommandButton.PasteFace();
            // The host uses this form to send clicks to the COM add-in with that ProgId; a ProgId
            // of A.B gives "!<A.B>".
            RecCommandButton.OnAction = "!<" + AddInInst.ProgId + ">";

            return (RecCommandButton);
        }

        /// <summary>
        /// Deletes three button captions from the Standard bar and three popup captions from the
        /// menu bar, each in its own try block, so a missing control is simply skipped.
        /// </summary>
        static public void RemoveAddInCommandBarButton(Microsoft.Office.Interop.PowerPoint.Application PptApp, Extensibility.ext_DisconnectMode RemoveMode)
        {
            // Remove add-in's command bar button.
            try
            {
                PptApp.CommandBars["Standard"].Controls["DalvoTro Record"].Delete(System.Type.Missing);
            }
            catch
            {

            }

            try
            {
                PptApp.CommandBars["Standard"].Controls["sydeto6 Record"].Delete(System.Type.Missing);
            }
            catch
            {

            }

            try
            {
                PptApp.CommandBars["Standard"].Controls["SydeTo Record"].Delete(System.Type.Missing);
            }
            catch
            {

            }

            try
            {
                // Popups are looked up on whichever bar is the active menu bar when this runs.
                PptApp.CommandBars.ActiveMenuBar.Controls["DalvoTro"].Delete(Type.Missing);
            }
            catch
            {

            }
            try
            {
                PptApp.CommandBars.ActiveMenuBar.Controls["SydeTo6"].Delete(Type.Missing);
            }
            catch
            {

            }

            try
            {
                PptApp.CommandBars.ActiveMenuBar.Controls["SydeTo"].Delete(Type.Missing);
            }
            catch
            {

            }
        }
    }
}
