/*
 * Persists the open tool tabs into a zip project file and rebuilds them from one, using win.mdir +
 * "temp\tmp" as a staging folder. save writes tabs.cfg with one tab title per line, lets each
 * recognised tab control write its own numbered i.cfg, stages extra assets, zips the folder and
 * deletes it. load clears the temp area, extracts an archive into temp\tmp and moves assets up
 * into temp. It then rebuilds one cTabType per tabs.cfg line, pairing line i with i.cfg. Numbering
 * starts at 1 in both directions because tab page 0 is never saved, and any exception is shown in
 * a message box rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using System.Windows.Forms;

namespace EMarketingHelper.Main
{
    class SaveClass
    {
        /// <summary>
        /// Restores a project from the zip at file by adding tabs to wn2.lTabs, and leaves
        /// about.jpg, icon.ico, index.html and the images folder under win.mdir temp.
        /// </summary>
        public static void load(TabControl wn, string file, win wn2)
        {
            try
            {

                // Wiping temp clears files left by an earlier project; when temp is absent it is
                // not created here, but the next step creates it as a parent of tmp.
                if (Directory.Exists(win.mdir + "temp"))
                {
                    Directory.Delete(win.mdir + "temp", true);
                    Directory.CreateDirectory(win.mdir + "temp");
                }

                if (!Directory.Exists(win.mdir + "temp" + "\\tmp")) Directory.CreateDirectory(win.mdir + "temp" + "\\tmp");


                using (ZipFile zip = ZipFile.Read(file))
                {
                    // The trailing separator makes the prefix test below also reject a sibling
                    // folder such as temp\tmpX, not only paths outside temp.
                    string extractDir = Path.GetFullPath(win.mdir + "temp" + "\\tmp" + "\\");

                    foreach (ZipEntry e in zip)
                    {
                        // Entries whose names resolve outside the extraction folder, e.g.
                        // ..\..\x.cfg, are skipped rather than extracted.
                        string target = Path.GetFullPath(Path.Combine(extractDir, e.FileName));
                        if (!target.StartsWith(extractDir, StringComparison.OrdinalIgnoreCase))
                            continue;

                        e.Extract(win.mdir + "temp" + "\\tmp" + "\\", ExtractExistingFileAction.OverwriteSilently);
                    }
                }

                // Branding files go back to temp, where save's Brandable Softwares branch looks
                // for them.
                if (File.Exists(win.mdir + "temp\\tmp" + "\\about.jpg"))
                    File.Copy(win.mdir + "temp\\tmp" + "\\about.jpg", win.mdir + "temp" + "\\about.jpg", true);

                if (File.Exists(win.mdir + "temp\\tmp" + "\\icon.ico"))
                    File.Copy(win.mdir + "temp\\tmp" + "\\icon.ico", win.mdir + "temp" + "\\icon.ico", true);


                // Ensures an empty temp\images exists even when the archive holds no images
                // folder.
                if (Directory.Exists(win.mdir + "temp" + "\\images")) Directory.Delete(win.mdir + "temp" + "\\images", true);
   
                Directory.CreateDirectory(win.mdir + "temp" + "\\images");
   



                if (Directory.Exists(win.mdir + "temp" + "\\tmp" + "\\images"))
                {
                   

                    DirectoryInfo dirInfo = new DirectoryInfo(win.mdir + "temp" + "\\tmp" + "\\images");
                    FileInfo[] files = dirInfo.GetFiles("*.*");
       

                    string path;

                    foreach (FileInfo file1 in files)
                    {
                        path = file1.FullName;

                        // Any file whose full path contains ".db" anywhere is not copied, e.g.
                        // images\Thumbs.db; save applies the same filter.
                        if (path.Contains(".db"))
                        {
                            


                        }
                        else
                        {
                            File.Copy(path, win.mdir + "temp" + "\\images" + "\\" + file1.Name, true);
                        }

                    }

                    // index.html is restored only inside this branch, so an archive without an
                    // images folder leaves temp without index.html.
                    if (File.Exists(win.mdir + "temp\\tmp" + "\\index.html"))
                    {
                        File.Copy(win.mdir + "temp\\tmp" + "\\index.html", win.mdir + "temp" + "\\index.html", true);
                    }
           
               
                }
                



  
                    // tabs.cfg is required: if the archive lacks it the reader throws, the catch
                    // shows the error and no tabs are added.
                    TextReader sr = new StreamReader(win.mdir + "temp" + "\\tmp" + "\\tabs.cfg");

                    string line;
                    // Numbering starts at 1 to match save, which skips tab page 0; e.g. the second
                    // line of tabs.cfg pairs with 2.cfg.
                    int i = 1;
                    while ((line = sr.ReadLine()) != null)
                    {

                        wn2.lTabs.Add(new cTabType(line, wn2, win.mdir + "temp" + "\\tmp" + "\\" + i + ".cfg"));

                        i++;
                    }



                    sr.Close();

                    // Removes the extracted files, so the i.cfg paths handed to cTabType no longer
                    // exist after this; on an exception this step is skipped and temp\tmp remains.
                    if (Directory.Exists(win.mdir + "temp" + "\\tmp"))
                        Directory.Delete(win.mdir + "temp" + "\\tmp", true);
          

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Writes tab pages from index 1 onward into the zip at file; page 0 is never saved.
        /// </summary>
        public static void save(TabControl wn,string file)
        {


            try
            {

          
                

                // temp\tmp is created but not emptied, so any files already in it are included in
                // the archive.
                if (!Directory.Exists(win.mdir + "temp" + "\\tmp")) Directory.CreateDirectory(win.mdir + "temp" + "\\tmp");

      
                TextWriter tw = new StreamWriter(win.mdir + "temp" + "\\tmp" + "\\tabs.cfg");



                for (int i = 1; i < wn.TabPages.Count; i++) // first 0 is start page (no need)
                {
                    tw.WriteLine(wn.TabPages[i].Text);
                }

                tw.Close();


                int zipImages = 0;

                string themex = "";

                // Page index i names the state file and matches line i of tabs.cfg; e.g. pages
                // Start, Translator, Email Sender give 1.cfg from the translator control and 2.cfg
                // from the emailer. A title matching none of the cases below, or 3D Box Shot, gets
                // a tabs.cfg line but no i.cfg.
                for (int i = 1; i < wn.TabPages.Count; i++) // first 0 is start page (no need)
                {
                    string wt = wn.TabPages[i].Text;


                    // Titles are compared exactly and case-sensitively. Each branch casts
                    // Controls[0] with as; if that control is of another type, ut is null, the
                    // save call throws, and the catch stops the method before any archive is
                    // written.
                    if (wt == "Synonyms/Content Spinner")
                    {
                        uSynonyms ut = wn.TabPages[i].Controls[0] as uSynonyms;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");
                    }


                    if (wt == "Find Affiliates")
                    {
                        // Find Affiliates


                        uFindAffiliates ut = wn.TabPages[i].Controls[0] as uFindAffiliates;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }

                    //Find Affiliates



                    if (wt == "Ebook Compiler")
                    {
                        // Ebook Compiler


                        ebook ut = wn.TabPages[i].Controls[0] as ebook;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }

                    //Ebook Compiler



                    if (wt == "W3C Test")
                    {
                        // W3C TEST


                        uw3c ut = wn.TabPages[i].Controls[0] as uw3c;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }

                    //W3C TEST


                    if (wt == "Keyword Suggestions")
                    {
                        // Keyword Suggestions


                        uKeywords ut = wn.TabPages[i].Controls[0] as uKeywords;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    //Keyword Suggestions



                    if (wt == "Analyze Backlinks")
                    {
                        // Analyze Backlinks


                        uAnalyzeBacklinks ut = wn.TabPages[i].Controls[0] as uAnalyzeBacklinks;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    // Analyze Backlinks



                    if (wt == "Article Creator")
                    {
                        // Article Creator


                        uArticleCreator ut = wn.TabPages[i].Controls[0] as uArticleCreator;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    //Article Creator





                    if (wt == "Translator")
                    {
                        // Translator


                        uTranslate ut = wn.TabPages[i].Controls[0] as uTranslate;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    //Translator






                    if (wt == "Plagiarism Detector")
                    {
                        // Plagiarism Detector


                        uPlagiarism ut = wn.TabPages[i].Controls[0] as uPlagiarism;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    //Plagiarism Detector




                    if (wt == "Website Submitter")
                    {
                        // Website Submitter


                        uSoftwareSubmitter ut = wn.TabPages[i].Controls[0] as uSoftwareSubmitter;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    //Website Submitter




                    if (wt == "Page Analysis")
                    {
                        // Page Analysis


                        uPageAnalysis ut = wn.TabPages[i].Controls[0] as uPageAnalysis;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    //Page Analysis



                    if (wt == "Sitemap Generator")
                    {
                        // Sitemap Generator


                        uSitemapGenerator ut = wn.TabPages[i].Controls[0] as uSitemapGenerator;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    // Sitemap Generator






                    if (wt == "Create Website")
                    {
                        // Create Website
                        uCreateWebsite ut = wn.TabPages[i].Controls[0] as uCreateWebsite;

                        // Selects each inner page that still has no child controls; when several
                        // qualify, the last one stays selected before ut.save runs.
                        for (int jk = 0; jk < ut.tabControl1.TabPages.Count; jk++)
                        {
                            if (ut.tabControl1.TabPages[jk].Controls.Count == 0)
                            {
                                ut.tabControl1.SelectedIndex = jk;
                            }
                        }

                        // The theme name decides which images are left out of the archive below;
                        // with no item selected, index -1 throws and the save stops. With several
                        // Create Website tabs the last one's theme is used.
                        themex = ut.temp.listBox1.Items[ut.temp.listBox1.SelectedIndex].ToString();
                       


                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");
                        // File.Copy throws if temp\index.html does not exist, which stops the save
                        // in the catch.
                        File.Copy(win.mdir + "temp\\index.html", win.mdir + "temp\\tmp" + "\\index.html", true);

                        // Only this branch turns on the images step at the end.
                        zipImages = 1;

                    }

                    if (wt == "Email Sender")
                    {
                        // Email Sender


                        uEmailer ut = wn.TabPages[i].Controls[0] as uEmailer;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");

                    }
                    //Email Sender




                    if (wt == "Brandable Softwares")
                    {
                        // Brandable Softwares


                        brand ut = wn.TabPages[i].Controls[0] as brand;

                        ut.save(win.mdir + "temp" + "\\tmp" + "\\" + i.ToString() + ".cfg");


                        // Copies the branding files that load placed in temp into the staging
                        // folder so the next load can restore them.
                        if (File.Exists(win.mdir + "temp" + "\\" + "about.jpg"))
                            File.Copy(win.mdir + "temp" + "\\" + "about.jpg", win.mdir + "temp" + "\\tmp" + "\\" + "about.jpg", true);

                        if (File.Exists(win.mdir + "temp" + "\\" + "icon.ico"))
                            File.Copy(win.mdir + "temp" + "\\" + "icon.ico", win.mdir + "temp" + "\\tmp" + "\\" + "icon.ico", true);


                    }
                    //Brandable Softwares

                    if (wt == "3D Box Shot")
                    {
         

                        // 3D Box Shot

                    }
                    // 3D Box Shot

                }


                using (ZipFile z = new ZipFile())
                {

                    // Adds the staged files at the archive root, the layout load extracts into
                    // temp\tmp.
                    z.AddDirectory(win.mdir + "temp" + "\\tmp");


                    if (zipImages == 1)
                    {
                        if (!Directory.Exists(win.mdir + "temp" + "\\tmp" + "\\images")) Directory.CreateDirectory(win.mdir + "temp" + "\\tmp" + "\\images");


                        DirectoryInfo dirInfoy = new DirectoryInfo(win.mdir + "temp" + "\\images");
                        FileInfo[] files = dirInfoy.GetFiles("*.*");
                        foreach (FileInfo file2 in files)
                        {
                            // A file is zipped only if its path has no ".db" and the selected
                            // theme's templates folder has no image of the same name; e.g. with
                            // theme Blue, logo.png is left out when templates\Blue\images\logo.png
                            // exists.
                            if (file2.FullName.Contains(".db") == false
                                       && File.Exists(win.mdir +
                                                "templates\\" +
                                                themex +
                                                "\\images\\" +
                                                file2.Name) == false
                                     )
                            {
                                File.Copy(file2.FullName, win.mdir + "temp" + "\\tmp" + "\\images" + "\\" + file2.Name, true);
                            }
                        }

                        // Stored under images so load finds them in temp\tmp\images.
                        z.AddDirectory(win.mdir + "temp" + "\\tmp" + "\\images", "images");
                    }

                    z.Save(file);
                }


                // The staging folder is removed only after a successful Save; on an exception it
                // stays, and its contents go into the next save.
                if (Directory.Exists(win.mdir + "temp" + "\\tmp"))
                    Directory.Delete(win.mdir + "temp" + "\\tmp", true);
            }


            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }



        }


    }
}
