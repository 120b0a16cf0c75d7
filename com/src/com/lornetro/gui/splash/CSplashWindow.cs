/*
 * Shows a borderless splash window with a background image, a translucent panel listing the
 * product's name, version, author, web address and e-mail, and an optional progress bar. The
 * constructor loads the image, waits for it, sizes the window to it, centers it and makes it
 * visible. setProgress stores a percentage and text, then repaints only the bar area. paint
 * redraws everything from the stored fields, taking localized labels from CResourcesSplash.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using com.lornetro.util;
namespace com.lornetro.gui.splash
{
	[Serializable]
	internal class CSplashWindow : javax.swing.JWindow
	{
		private string pAuthor;

		private java.awt.Color pColorLightRed;

		private string pEmailAddress;

		private java.awt.Image pImage;

		private int pImageHeight;

		private int pImageWidth;

		private int pLeftRect;

		private string pName;

		private string pProgressText;

		private int pProgressValue;

		private com.lornetro.gui.splash.CResourcesSplash pResourcesSplash;

		private int pTopRect;

		private string pVersion;

		private string pWebUrl;

		private const int PROGR_HEIGTH = 20;

		private const int PROGR_LEADING = 10;

		private const int PROGR_TOP = 305;

		private const int PROGR_WIDTH = 380;

		private const int RECTA_HEIGTH = 180;

		private const int RECTA_LEADING_H = 20;

		private const int RECTA_LEADING_V = 155;

		private const int RECTA_WIDTH = 400;

		private const long serialVersionUID = 3618137844758426162L;

		/// <summary>
		/// The window is visible on return. Any null info string simply leaves its row out of the
		/// panel.
		/// </summary>
		internal CSplashWindow(string aLang, string aName, string aVersion, string aAuthor, string aWeb, string aMail, string aImagePath) : base(new java.awt.Frame())
		{
			pColorLightRed = new java.awt.Color(255, 0, 0, 32);
			pImage = null;
			pImageHeight = 200;
			pImageWidth = 300;
			// Keeps the 400-pixel panel 20 pixels inside the right edge of the image: with the
			// 300-pixel default this is -120, and with a 500-pixel image it is 80.
			pLeftRect = pImageWidth - 20 - 400;
			pProgressText = null;
			pProgressValue = 0;
			pResourcesSplash = null;
			pTopRect = 155;
			setVisible(false);
			pName = aName;
			pVersion = aVersion;
			pAuthor = aAuthor;
			pWebUrl = aWeb;
			pEmailAddress = aMail;
			pResourcesSplash = new CResourcesSplash(aLang);
			java.awt.MediaTracker tracker = new java.awt.MediaTracker(this);
			try
			{
				pImage = new javax.swing.ImageIcon(java.lang.Object.instancehelper_getClass(this).getResource(aImagePath)).getImage();
				if (pImage == null)
				{
					// Used when the requested resource yields no image.
					pImage = new javax.swing.ImageIcon(java.lang.Object.instancehelper_getClass(this).getResource("SageSplash.png")).getImage();
				}
				if (pImage != null)
				{
					tracker.addImage(pImage, 0);
					try
					{
						// Waiting until the image is loaded makes getWidth and getHeight return
						// its real size instead of -1.
						tracker.waitForID(0);
					}
					catch (java.lang.InterruptedException)
					{
					}
					pImageWidth = pImage.getWidth(this);
					pImageHeight = pImage.getHeight(this);
					pLeftRect = pImageWidth - 20 - 400;
					pTopRect = 155;
				}
			}
			catch (Exception ex)
			{
				// Only Java-style exceptions are logged to standard output and then ignored,
				// leaving the default 300x200 size. Any other exception is rethrown.
				java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				java.lang.StringBuilder message = new java.lang.StringBuilder(128);
				message.append("CSplashWindow.<init>\t");
				CStringFacilities.addInStringDescr(message, "Can't load image", aImagePath);
				message.append('\n');
				message.append(CException.eInString(mapped));
				java.lang.System.@out.println(message.toString());
			}
			// The size is set here, so the clamping below affects only the centering arithmetic.
			setSize(pImageWidth, pImageHeight);
			java.awt.Dimension screenSize = java.awt.Toolkit.getDefaultToolkit().getScreenSize();
			if (pImageWidth > screenSize.width)
			{
				pImageWidth = screenSize.width;
			}
			if (pImageHeight > screenSize.height)
			{
				pImageHeight = screenSize.height;
			}
			int screenCount = 1;
			// A screen more than twice as wide as it is tall is treated as two side-by-side
			// monitors, and the window is centered on the left half. For a 3840x1080 screen and a
			// 500-pixel image, x = (1920 - 500) / 2 = 710.
			if (screenSize.width > 2 * screenSize.height)
			{
				screenCount = 2;
			}
			setLocation((screenSize.width / screenCount - pImageWidth) / 2, (screenSize.height - pImageHeight) / 2);
			setVisible(true);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void setProgress(int aProgressValue, string aProgressText)
		{
			bool firstProgress = false;
			bool valueChanged = pProgressValue != aProgressValue;
			if (valueChanged)
			{
				// Going from 0 to any other value means the bar was not drawn before, so its
				// outline must be painted too.
				firstProgress = pProgressValue == 0;
				pProgressValue = aProgressValue;
			}
			// Counts null-to-text, text-to-null and differing text as a change.
			bool textChanged = (pProgressText == null && aProgressText != null) || (pProgressText != null && !pProgressText.Equals(aProgressText));
			if (textChanged)
			{
				pProgressText = aProgressText;
			}
			if (valueChanged || textChanged)
			{
				int progressLeft = pLeftRect + 10;
				if (firstProgress)
				{
					// The first paint covers the 380x20 outline plus its 3D edge. Later paints
					// refresh only the inner area, one pixel in from the outline.
					repaint(progressLeft, 305, 382, 22);
				}
				else
				{
					repaint(progressLeft + 1, 306, 380, 20);
				}
			}
		}

		internal virtual void close()
		{
			setVisible(false);
			pImage = null;
		}

		private string getInfosFontFamily()
		{
			return validFontFamily("Arial");
		}

		/// <summary>
		/// Returns the installed family whose name matches case-insensitively, spelled as the
		/// system spells it, or "Times New Roman" if none matches.
		/// </summary>
		private string validFontFamily(string aFamily)
		{
			string[] availableFontFamilyNames = java.awt.GraphicsEnvironment.getLocalGraphicsEnvironment().getAvailableFontFamilyNames();
			int count = availableFontFamilyNames.Length;
			int i = 0;
			while (i < count)
			{
				if (java.lang.String.instancehelper_equalsIgnoreCase(availableFontFamilyNames[i], aFamily))
				{
					return availableFontFamilyNames[i];
				}
				i++;
			}
			return "Times New Roman";
		}

		private string getTitleFontFamily()
		{
			return validFontFamily("Verdana");
		}

		private java.awt.Font getTitleFont()
		{
			// Bold 20-point title font.
			return new java.awt.Font(this.getTitleFontFamily(), 1, 20);
		}

		private java.awt.Font getInfosFont()
		{
			// Plain 12-point font for the info rows.
			return new java.awt.Font(this.getInfosFontFamily(), 0, 12);
		}

		internal virtual string toStringDescr()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(256);
			if (pImage != null)
			{
				CStringFacilities.addInStringDescr(stringBuilder, "image", java.lang.Object.instancehelper_toString(pImage));
			}
			CStringFacilities.addInStringDescr(stringBuilder, "Name", pName);
			CStringFacilities.addInStringDescr(stringBuilder, "version", pVersion);
			return stringBuilder.toString();
		}

		/// <summary>
		/// Drawing order matters: the image first, then the panel on top, then text.
		/// </summary>
		public override void paint(java.awt.Graphics g)
		{
			if (pImage != null)
			{
				g.drawImage(pImage, 0, 0, getBackground(), this);
			}
			// The alpha of 208 lets the image show faintly through the gray panel.
			g.setColor(new java.awt.Color(208, 208, 208, 208));
			g.fill3DRect(pLeftRect, pTopRect, 400, 180, true);
			g.setColor(new java.awt.Color(0));
			g.draw3DRect(pLeftRect, pTopRect, 400, 180, true);
			int labelLeft = pLeftRect + 10;
			// Labels start at 10 pixels into the panel and values at 90, so the two form columns.
			int valueLeft = pLeftRect + 90;
			int top = pTopRect + 30;
			if (pName != null)
			{
				g.setFont(this.getTitleFont());
				g.drawString(pName, labelLeft, top);
				// The title row takes 30 pixels and each info row 22. A skipped row moves the rows
				// below it up.
				top += 30;
			}
			g.setFont(this.getInfosFont());
			if (pVersion != null)
			{
				g.drawString(pResourcesSplash.getLabel("splash.version"), labelLeft, top);
				g.drawString(pVersion, valueLeft, top);
				top += 22;
			}
			if (pAuthor != null)
			{
				g.drawString(pResourcesSplash.getLabel("splash.author"), labelLeft, top);
				g.drawString(pAuthor, valueLeft, top);
				top += 22;
			}
			if (pWebUrl != null)
			{
				g.drawString(pResourcesSplash.getLabel("splash.url"), labelLeft, top);
				g.drawString(pWebUrl, valueLeft, top);
				top += 22;
			}
			if (pEmailAddress != null)
			{
				g.drawString(pResourcesSplash.getLabel("splash.email"), labelLeft, top);
				g.drawString(pEmailAddress, valueLeft, top);
				top += 22;
			}
			// A value of 0 hides the bar entirely.
			if (pProgressValue > 0)
			{
				int progressLeft = pLeftRect + 10;
				g.setColor(pColorLightRed);
				// The fill width scales with the percentage: a value of 50 fills 380 * 50 / 100 =
				// 190 pixels.
				g.fill3DRect(progressLeft, 305, 380 * pProgressValue / 100, 20, true);
				g.draw3DRect(progressLeft, 305, 380, 19, true);
				if (pProgressText != null)
				{
					g.setColor(java.awt.Color.BLACK);
					// A baseline of 320 puts the text inside the bar, which spans 305 to 325.
					g.drawString(pProgressText, progressLeft + 10, 320);
				}
			}
		}

		public override string toString()
		{
			return this.toStringDescr();
		}
	}
}
