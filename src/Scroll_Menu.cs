/*
 * Draws a scrollable list of XML nodes inside a screen rectangle with Unity's immediate-mode GUI.
 * Each node is shown either as a labelled box or as a texture loaded from Resources, and mouse
 * drags and taps become scrolling and selection. A caller first picks nodes with an XPath selector
 * through setXmlFile or setXmlNodes, then calls Draw and readMouse from OnGUI on every GUI event.
 * All scrolling is one pixel offset, itemOffset, which starts at 0 and grows more negative toward
 * the end; Length, worked out from node count, item size and gap, is the offset of the end
 * position. readMouse sets momentum on release, and Draw spends it a little on each call, clamping
 * to the ends.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class Scroll_Menu {
	/// <summary>
	/// Divisor in the momentum decay, so a larger value makes a fling coast longer. It must not be
	/// zero while momentum is nonzero, because the division is integer division.
	/// </summary>
	public int damping = 100;
		
	private Rect Box;
	private int selected = -1;
	/// <summary>
	/// Scroll position in pixels along the scrolling axis. At 0 the first item sits at the leading
	/// edge, and negative values move the list forward. It is public, so callers can set it
	/// directly with no clamping.
	/// </summary>
	public int itemOffset;
	/// <summary>
	/// Pointer coordinate on the scrolling axis, taken at the press or at the last applied drag
	/// step. Drag deltas and release momentum are both measured from it.
	/// </summary>
	private int lastMouse;
	private bool dragging;
	/// <summary>
	/// Seconds of drag events seen since the press. Until it reaches 0.1 a drag does not scroll,
	/// and a release before then counts as a tap.
	/// </summary>
	private float dragDelay;
	/// <summary>
	/// Pixels added to itemOffset on each Draw call; its sign gives the direction.
	/// </summary>
	private int momentum;
	/// <summary>
	/// Offset that jumpToEnd scrolls to, set by ResetLength. It is positive when every item fits
	/// inside the control.
	/// </summary>
	private int Length;
	private bool drawBox = true;
	private bool playSound = true;
	private XmlDocument XmlFile;
	private XmlNodeList nodes;
	private bool horizontal;
	private int Width;
	private int Height;
	private int X;
	private int Y;
	private int itemGap;
	private string iconPath = "HUD/";
	private bool useIcon;
	private bool addText;
	private int itemIconWidth;
	private int itemIconHeight;
	public float iconWidthScale = 1f;
	public float iconHeightScale = 1f;
	private int startWidth;
	private int startHeight;

	/// <summary>
	/// Rebuilt by every Draw call. Each entry is [node index, screen coordinate] for an item drawn
	/// wholly inside the control; partly clipped items are left out.
	/// </summary>
	private List<int[]> visibleOffsets;

	///<sumary>
	///Define a scrollable menu. 
	///x - x coordinate of top left corner
	///y - y coordinate of top left corner
	///width - the width of the control
	///height - the height of the control
	///draw - should it draw the bounds of the control?
	///useicon - use the icon_path attribute or the name as the text attributes of the nodes
	///</sumary>
	public Scroll_Menu (int x, int y, int width, int height, bool draw, bool useicon) {
		// With no orientation argument the menu scrolls vertically. Items are square icons as wide
		// as the control, with a gap of a tenth of the width.
		Box = new Rect (x, y, width, height);
		Width = width;
		Height = height;
		X = x;
		Y = y;
		itemGap = (int)(width / 10f);
		drawBox = draw;
		useIcon = useicon;
		// The screen size at creation is the reference that Draw compares against to rescale the
		// rectangle after a resolution change.
		startWidth = Screen.width;
		startHeight = Screen.height;
		itemIconWidth = width;
		itemIconHeight = width;
	}
	
	///<sumary>
	///Define a scrollable menu.
	///x - x coordinate of top left corner
	///y - y coordinate of top left corner
	///width - the width of the control
	///height - the height of the control
	///horiz - Scroll horizontally? False is vertical scrolling
	///draw - should it draw the bounds of the control?
	///useicon - use the icon_path attribute or the name as the text attributes of the nodes
	///</sumary>
	public Scroll_Menu (int x, int y, int width, int height, bool horiz, bool draw, bool useicon) {
		// Icon size and gap follow the control's height whichever orientation is chosen. So with
		// vertical scrolling from this constructor, items are squares sized by the height.
		Box = new Rect (x, y, width, height);
		horizontal = horiz;
		Width = width;
		Height = height;
		X = x;
		Y = y;
		itemGap = (int)(height / 10f);
		drawBox = draw;
		useIcon = useicon;
		startWidth = Screen.width;
		startHeight = Screen.height;
		itemIconWidth = height;
		itemIconHeight = height;
	}
	
	/// <summary>
	/// Changes length according to changes in orientation
	/// </summary>
	private void ResetLength () {
		// Needs nodes to be loaded, so setItemGap, the icon scale setters and setRect only work
		// after a selector has been applied. Length is the view size minus the full run of items,
		// each taking one icon plus one gap. Example: 5 items of 100 px with 10 px gaps in a 300
		// px wide control give -5*110+300 = -250, which puts the last item at 190 to 290.
		if (horizontal) {
			Length = -nodes.Count * (itemIconWidth + itemGap) + Width;
		} else {
			Length = -nodes.Count * (itemIconHeight + itemGap) + Height;
		}
	}
	
	///<sumary>
	///Loads an XmlFile and an initial XPath selection
	///file - XmlDocument containing the definition of the nodes.
	///selection - An XPath selector, choose what is to be stored as a list
	///</sumary>
	public void setXmlFile(XmlDocument file, String selection) {
		XmlFile = file;
		// This overload always clamps the view to the new list's end when needed.
		setXmlNodes (selection, true);
	}
	
	///<sumary>
	///Loads an XmlFile and an initial XPath selection
	///file - XmlDocument containing the definition of the nodes.
	///selection - An XPath selector, choose what is to be stored as a list
	///reset - Should it reset the visible index to the beginning?
	///</sumary>
	public void setXmlFile(XmlDocument file, String selection, bool reset) {
		XmlFile = file;
		setXmlNodes (selection, reset);
	}
	
	//<sumary>
	//Sets what is displayed in the control using a selector.
	//</sumary>
	public void setXmlNodes (String selection) {
		setXmlNodes (selection, true);
	}
	
	///<sumary>
	///Sets what is displayed in the control using a selector and defines if it should
	///reset to the beginning of the list.
	///</sumary>
	public void setXmlNodes (String selection, bool reset) {
		// The selector is run against the whole document, and the result replaces the list. Length
		// is recomputed before the end check, so the check uses the new count.
		nodes = XmlFile.SelectNodes (selection);
		ResetLength ();
		// With reset false the offset is kept, even when a shorter list leaves the view past its
		// end. With reset true the view is pulled back to the end position.
		if (beyondEnd () && reset) {
			jumpToEnd ();
		}
	}
	
	///<sumary>
	///Returns the type of nodes being displayed.
	///</sumary>
	public String getXmlNodes() {
		// Reads the first node, so at least one node must match.
		return nodes[0].Name;
	}
	
	
	///<sumary>
	///Returns the node at index <paramref name="index"/>
	///</sumary>
	public XmlNode getNode (int index) {
		return nodes[index];
	}
	
	///<sumary>
	///Replaces <paramref name="index"/> with newNode.
	///</sumary>
	public void setNode (int index, XmlElement newNode) {
		// The replacement is made under the first listed node's parent, which assumes all listed
		// nodes share that parent.
		nodes[0].ParentNode.ReplaceChild(newNode, nodes[index]);
	}
	
	///<sumary>
	///Save the file in the filename defined.
	///</sumary>
	public void Save (String filename) {
		XmlFile.Save (filename);
	}
	
	///<sumary>
	///Returns the value of the attribute  ar attributeIndex of the node at nodeIndex.
	///Returns null if it doesnt exist.
	///</sumary>
	public String getNodeAttribute (int nodeIndex, int attributeIndex) {	
		// Only an index at or past the attribute count returns null.
		if (attributeIndex < nodes[nodeIndex].Attributes.Count) {
			return nodes[nodeIndex].Attributes[attributeIndex].Value;
		}
		return null;
	}
	
	///<sumary>
	///Returns the parent node of the current nodes being displayed.
	///</sumary>
	public XmlNode getParentNode () {
		return nodes[0].ParentNode;
	}

	///<sumary>
	///Returns the number of nodes being displayed.
	///</sumary>
	public int getNodeCount () {
		return nodes.Count;
	}
	
	///<sumary>
	///Sets the icon path to <paramref name="path"/>
	///</sumary>
	public void setIconPath (String path) {
		iconPath = path;
	}
	
	///<sumary>
	///Gets the icon path for the nodes.
	///</sumary>
	public String getIconPath () {
		return iconPath;
	}
		
	///<sumary>
	///Sets whether the text attribute is displayed together with the icons in the list.
	///</sumary>
	public void useText (bool t_f) {
		addText = t_f;
	}
	
	///<sumary>
	///Sets if when an icon is pressed if a sound should be played or not.
	///</sumary>
	public void SetUseSound (bool t_f) {
		playSound = t_f;
	}
	
	///<sumary>
	///Define the gap between each item.
	///</sumary>
	public void setItemGap (int pixels) {
		itemGap = pixels;
		// The gap is part of each item's pitch, so the scroll limit has to be recomputed.
		ResetLength ();
	}
	
	///<sumary>
	///Returns the current gap between items.
	///</sumary>
	public int getItemGap () {
		return this.itemGap;
	}
	
	///<sumary>
	///Gets the currently selected index in the control.
	///</sumary>
	public int getSelected () {
		return selected;
	}
	
	///<sumary>
	///Sets the selected index in the control and will scroll to it if not inside its range.
	///</sumary>
	public void setSelected (int index) {
		selected = index;
		// If the selection is not wholly inside the view, it is scrolled to the leading edge, or
		// to the end position if that would pass the end.
		if (!selectedOnScreen ()) {
			setPosition (selected);
		}
	}
	
	///<sumary>
	///Increments the selected index by a certain <paramref name="offset"/>.
	///</sumary>
	public void incrementSelected (int offset) {
		selected += offset;
		// The view moves by exactly one item pitch, whatever offset was added to the selection.
		goForward ();
	}
	
	///<sumary>
	///Decrements the selected index by a certain <paramref name="offset"/>.
	///</sumary>
	public void decrementSelected (int offset) {
		selected -= offset;
		goBackward ();
	}
	
	///<sumary>
	///Gets the offset, in pixels, of the selected item.
	///</sumary>
	public int getSelectedOffset () {
		if (horizontal) {
			return this.selected * (itemIconWidth + itemGap);
		} else {
			return this.selected * (itemIconHeight + itemGap);
		}
	}
	
	///<sumary>
	///Gets the offset, in pixels, of the selected item in the range of the scrollable menu.
	///</sumary>
	public int getRelativeSelectedOffset () {
		if (horizontal) {
			// Gives the item's position relative to the control's leading edge at the current
			// scroll. Example: item 3 with 100 px icons, 10 px gaps and itemOffset -110 gives
			// 3*110-110 = 220.
			return this.selected * (itemIconWidth + itemGap) + this.itemOffset;
		} else {
			return this.selected * (itemIconHeight + itemGap) + this.itemOffset;
		}
	}
	
	///<sumary>
	///Returns true if the selected item is within the range of the control.
	///</sumary>
	public bool selectedOnScreen () {
		int selOffset = getRelativeSelectedOffset ();
		
		if (horizontal) {
			// True only when the whole icon fits. With the numbers above in a 300 px wide control,
			// 220 exceeds 300-100 = 200, so the item counts as off screen.
			return (selOffset >= 0 && selOffset <= Width - itemIconWidth);
		} else
			return (selOffset >= 0 && selOffset <= Height-itemIconHeight);
	}
	
	///<sumary>
	///Returns an array of node indices and relative offsets from the control's current viewpoint.
	///list[nodeNumber][0] - node number
	///list[nodeNumber][1] - relative pixel offset
	///</sumary>
	public List<int[]> getOffsetsOfNodesOnScreen () {
		return visibleOffsets;
	}
	
	///<sumary>
	///Define the width for icons read in the Xml file as a percentage of the size of the control.
	///</sumary>
	public void setIconWidthScale (float scale) {
		iconWidthScale = scale;
		
		if (horizontal) {
			// The scale applies to the control's cross-axis size: the height when scrolling
			// horizontally, the width otherwise. For a vertical control 200 px wide, a scale of
			// 0.5 gives 100 px icons.
			itemIconWidth = (int)(Height * (scale));
		} else {
			itemIconWidth = (int)(Width * (scale));
		}
		ResetLength ();
	}
	
	///<sumary>
	///Define the height for icons read in the Xml file as a percentage of the size of the control.
	///</sumary>
	public void setIconHeightScale (float scale) {
		iconHeightScale = scale;
		
		if (horizontal) {
			itemIconHeight = (int)(Height * (scale));
		} else {
			itemIconHeight = (int)(Width * (scale));
		}
		ResetLength ();
	}
	
	///<sumary>
	///Has to be called inside the OnGUI function in your script.
	///</sumary>
	public void Draw () {
		//Looks at changes in resolution, does not alter the size of icons.
		if (Screen.width != startWidth || Screen.height != startHeight) {
			
			// Each edge is scaled by the ratio of new to old screen size; for example X = 100
			// becomes 200 when the screen width goes from 800 to 1600. setRect then recomputes the
			// gap and Length, while icon sizes stay as they were.
			setRect (new Rect ((float)X * Screen.width / startWidth, (float)Y * Screen.height / startHeight, (float)Width * Screen.width / startWidth, (float)Height * Screen.height / startHeight));
			
			// Storing the new size makes the rescale run once per resolution change, not on every
			// call.
			startWidth = Screen.width;
			startHeight = Screen.height;
		}
		
		//Draw Box
		if (drawBox) {
			GUI.Box(Box, string.Empty);
		}
	
		//Move coordinates
		int offset = itemOffset;
	
		//List of offsets
		if (horizontal) {
			// This is only an initial capacity hint; the list grows as needed.
			visibleOffsets = new List<int[]>(Width / (itemIconHeight + itemGap));
		} else {
			visibleOffsets = new List<int[]>(Height / (itemIconWidth + itemGap));
		}
		int cnt = 0;
	
		//Draw icons
		if (!useIcon) {
			if (horizontal) {
				foreach (XmlNode node in nodes) {
					int tempX = X + offset;
					int tmpXWidth = tempX + itemIconWidth;
					
					// In text mode a node's first attribute is its label.
					String name = node.Attributes[0].Value;
				
					//Check if it starts before and ends in
					if (tempX <= X && tmpXWidth > X + itemGap) {
						GUI.Box(new Rect(X, Y, itemIconWidth - X + tempX, itemIconHeight), name);
					}
					//Check if it starts in and ends after
					else if (tempX < X + Width - itemGap && tmpXWidth >= X + Width) {
						GUI.Box(new Rect(tempX, Y, itemIconWidth + (X + Width) - tmpXWidth, itemIconHeight), name);
					}
					//Check if it starts after and ends before
					else if (tempX > X && tmpXWidth < X + Width) {
						GUI.Box(new Rect(tempX, Y, itemIconWidth, itemIconHeight), name);
						visibleOffsets.Add(new int[]{cnt, tempX});
					}
				
					// Every node advances the position, visible or not, so cnt always equals the
					// node index.
					offset += itemIconWidth + itemGap;
					cnt++;
				}
				//Momentum physics
				if (momentum != 0) {
					// Each call subtracts the proportional part plus one pixel in the direction of
					// motion. Integer division makes the proportional part zero below damping, so
					// the value reaches zero without overshooting. Example: 250 with damping 100
					// becomes 250-(2+1) = 247, and 1 becomes 0. The new offset is then clamped to
					// the ends.
					momentum -= (momentum / damping + momentum / Math.Abs(momentum));
					itemOffset += momentum;
					if (beyondEnd ()) {
						jumpToEnd ();
					}
					if (beyondStart ()) {
						jumpToStart ();
					}
				}
			}
			else {
				foreach (XmlNode node in nodes) {
					int tempY = Y + offset;
					int tempYHeight = tempY + itemIconHeight;
				
					String name = node.Attributes[0].Value;
				
					//Check if it starts before and ends in
					if (tempY <= Y && tempYHeight > Y + itemGap) {
						GUI.Box(new Rect(X, Y, itemIconWidth, itemIconHeight - Y + tempY), name);
					}
					//Check if it starts in and ends after
					else if (tempY < Y + Height - itemGap && tempYHeight >= Y + Height) {
						GUI.Box(new Rect(X, tempY, itemIconWidth, itemIconHeight + (Y + Height) - tempYHeight), name);
					}
					//Check if it starts after and ends before
					else if (tempY > Y && tempYHeight < Y + Height) {
						GUI.Box(new Rect(X, tempY, itemIconWidth, itemIconHeight), name);
						visibleOffsets.Add(new int[]{cnt, tempY});
					}
				
					offset += itemIconHeight + itemGap;
					cnt++;
				}
			
				//Momentum physics
				if (momentum != 0) {
					momentum -= (momentum / damping + momentum / Math.Abs(momentum));
					itemOffset += momentum;
					if (beyondEnd ()) {
						jumpToEnd ();
					}
					if (beyondStart ()) {
						jumpToStart ();
					}
				}
			}
		}
		else if (useIcon) {
			if (horizontal) {
				foreach (XmlNode node in nodes) {			
					int tempX = X + offset;
					// For items that overlap the control at all, the second attribute names a
					// texture, which is loaded from Resources under iconPath on every call.
					int tmpXWidth = tempX + itemIconWidth;
				
					//Make sure something is visible
					if (tempX < X + Width && tmpXWidth > X) {
						//Get texture from resources folder and draw on screen
						Texture2D texpro = Resources.Load (iconPath + node.Attributes[1].Value) as Texture2D;
					
						//Check if it starts before and ends in
						if (tempX < X && tmpXWidth > X) {
							// Partly clipped icons fade by the share still visible: 70 of 100 px
							// gives alpha 0.7. The previous GUI color is saved and restored so
							// later GUI drawing is not tinted.
							Color temp = GUI.color;
							float alph = (float)(itemIconWidth - X + tempX) / itemIconWidth;
							GUI.color = new Color(1, 1, 1, alph);
							GUI.DrawTexture(new Rect(X, Y, itemIconWidth - X + tempX, itemIconHeight), texpro);
							GUI.color = temp;
						}
						//Check if it starts in and ends after
						else if (tempX < X + Width && tmpXWidth > X + Width) {
							Color temp = GUI.color;
							float alph = (float)(itemIconWidth + (X + Width) - tmpXWidth) / itemIconWidth;
							GUI.color = new Color(1, 1, 1, alph);
							GUI.DrawTexture(new Rect(tempX, Y, itemIconWidth + (X + Width) - tmpXWidth, itemIconHeight), texpro);
							GUI.color = temp;
						}
						//Check if it starts after and ends before
						else if (tempX >= X && tmpXWidth <= X + Width) {
							GUI.DrawTexture(new Rect(tempX, Y, itemIconWidth, itemIconHeight), texpro);
							if (addText) {
								// The label box reaches a tenth of Y beyond the icon at both top
								// and bottom.
								GUI.Label (new Rect (tempX, Y * 0.9f, itemIconWidth, 0.2f * Y + itemIconHeight), node.Attributes[0].Value);
							}
							visibleOffsets.Add(new int[]{cnt, tempX});
						}
					}
					offset += itemIconWidth + itemGap;
					cnt++;
				}
				//Momentum physics
				if (momentum != 0) {
					momentum -= (momentum / damping + momentum / Math.Abs(momentum));
					itemOffset += momentum;
					if (beyondEnd ()) {
						jumpToEnd ();
					}
					if (beyondStart ()) {
						jumpToStart ();
					}
				}
			}
			else {
				foreach (XmlNode node in nodes) {
					// The +1 (without a second) makes the scrollable menu more smooth.
					int tempY = Y + offset + 1; 
					int tempYHeight = tempY + itemIconHeight;
				
					//Make sure something is visible
					if (tempY < Y + Height   &&  tempYHeight > Y + itemGap) { 
						//Get texture from resources folder and draw on screen
						Texture2D texpro = Resources.Load (iconPath + node.Attributes[1].Value) as Texture2D;
					
						//Check if it starts before and ends in
						if (tempY < Y   &&  tempYHeight > Y + itemGap) {
							Color temp = GUI.color;
							float alph = (float)(itemIconHeight - Y + tempY) / itemIconHeight;
							GUI.color = new Color(1, 1, 1, alph);
							GUI.DrawTexture(new Rect(X, Y, itemIconWidth, itemIconHeight - Y + tempY), texpro);
							GUI.color = temp;
						}
						//Check if it starts in and ends after
						else if (tempY < Y +  Height - itemGap && tempYHeight > Y + Height) {
							Color temp = GUI.color;
							float alph = (float)(itemIconHeight + (Y + Height) - tempYHeight) / itemIconHeight;
							GUI.color = new Color(1, 1, 1, alph);
							GUI.DrawTexture(new Rect(X, tempY, itemIconWidth, itemIconHeight + (Y + Height) - tempYHeight), texpro);
							GUI.color = temp;
						}
						//Check if it starts after and ends before
						else if (tempY >= Y && tempYHeight <= Y + Height) {
							GUI.DrawTexture(new Rect(X, tempY, itemIconWidth, itemIconHeight), texpro);
							if (addText) {
								// In the vertical layout the label is drawn over the icon in the
								// same rectangle.
								GUI.Label (new Rect (X, tempY, itemIconWidth, itemIconHeight), node.Attributes[0].Value);
							}
							visibleOffsets.Add(new int[]{cnt,tempY});
						}
					}
					offset += itemIconHeight + itemGap;
					cnt++;
				}
				//Momentum physics
				if (momentum != 0) {
					momentum -= (momentum / damping + momentum / Math.Abs(momentum));
					itemOffset += momentum;
					if (beyondEnd ()) {
						jumpToEnd ();
					}
					if (beyondStart ()) {
						jumpToStart ();
					}
				}
			}
		}
	}
	
	///<sumary>
	///Returns the index of the node the mouse is hovering over and -1 if it isnt hovering over
	///anything. Has to be constantly called in a script.
	///</sumary>
	public int readMouse () {
		// GUI event coordinates have their origin at the top left, the same space as Box.
		Vector3 mouse = Event.current.mousePosition;
		
		if (horizontal) {
			// A press counts only inside the control. After that, drag and release events are
			// followed even when the pointer leaves it.
			if (Box.Contains(mouse) && Event.current.type == EventType.mouseDown) {
				lastMouse = (int)mouse.x;
				dragging = true;
			}
	
			if (Event.current.type == EventType.mouseDrag) {
				// For the first tenth of a second, drag events only add to the delay. After that,
				// each event moves the list by the pointer's travel since the last applied step.
				if (dragging && dragDelay >= 0.1) {
					itemOffset += (int)(mouse.x - lastMouse);
					lastMouse = (int)mouse.x;
				} else if (dragging) {
					dragDelay += Time.deltaTime;
				}
			}
			
			if (Input.GetMouseButtonUp(0) && dragging) {
				// Momentum becomes the travel since the last applied step, so a fast final
				// movement flings the list. For a tap it is the travel since the press.
				momentum = (int)mouse.x - lastMouse;
				dragging = false;
				if (dragDelay < 0.1) {
					dragDelay = 0.0f;
					// A tap picks the item under the pointer by dividing its distance from the
					// list's start by the item pitch. Example: x = 275, X = 50, itemOffset = -110
					// and pitch 110 give (275-50+110)/110 = 3.04, so item 3. A tap in a gap picks
					// the item before it.
					selected = (int)((mouse.x - X - itemOffset) / (itemIconWidth + itemGap));
					if (selected >= nodes.Count) {
						selected = -1;
					}
					if (StateScript.sfx && playSound) {
						Camera.mainCamera.audio.Play ();
					}
					// A tap returns before the end clamp, leaving any momentum for Draw to apply
					// and clamp.
					return selected;
				}
	
				if (beyondEnd ()) {
					jumpToEnd ();
				}
				if (beyondStart ()) {
					jumpToStart ();
				}
				dragDelay = 0.0f;
			}
		} else {
			if (Box.Contains (mouse) && Event.current.type == EventType.mouseDown) {
				lastMouse = (int)mouse.y;
				dragging = true;
			}
			
			if (Event.current.type == EventType.mouseDrag) {
				if (dragging && dragDelay >= 0.1) {
					itemOffset += (int)(mouse.y - lastMouse);
					lastMouse = (int)mouse.y;
				} else if (dragging) {
					dragDelay += Time.deltaTime;
				}
			}
			
			if (Input.GetMouseButtonUp(0) && dragging) {
				momentum = (int)mouse.y - lastMouse;
				dragging = false;
				if (dragDelay < 0.1) {
					dragDelay = 0.0f;
					selected = (int)((mouse.y - Y - itemOffset) / (itemIconHeight + itemGap));
					if (selected >= nodes.Count) {
						selected = -1;
					}
					if (StateScript.sfx && playSound) {
						Camera.mainCamera.audio.Play ();
					}
					return selected;
				}
				
				if (beyondEnd ()) {
					jumpToEnd ();
				}
				if (beyondStart ()) {
					jumpToStart ();
				}
				dragDelay = 0.0f;
			}
		}
		// Drags, releases after a drag and unrelated events all return -1 and leave selected
		// unchanged.
		return -1;
	}
	
	///<sumary>
	///Jumps to the first node.
	///</sumary>
	public void jumpToStart () {
		itemOffset = 0;
	}
	
	///<sumary>
	///Jumps to the last node.
	///</sumary>
	public void jumpToEnd () {
		itemOffset = Length;
		// When everything fits, Length is positive, so the view goes back to the start instead.
		if (beyondStart ()) {
			jumpToStart ();
		}
	}
	
	///<sumary>
	///Returns if the control is at the first node.
	///</sumary>
	public bool atStart () {
		return itemOffset == 0;
	}
	
	///<sumary>
	///Returns if the view is beyond the first node.
	///</sumary>
	public bool beyondStart () {
		return itemOffset > 0;
	}
	
	///<sumary>
	///Returns if the control is at the last node.
	///</sumary>
	public bool atEnd () {
		// The end mark is Length, the offset jumpToEnd sets; beyondEnd uses the same mark.
		return itemOffset == Length;
	}
	
	///<sumary>
	///Returns if the difference is beyond the last node.
	///</sumary>
	public bool beyondEnd () {
		return itemOffset < Length;
	}
	
	///<sumary>
	///Go to the parent directory of the current nodes.
	///</sumary>
	public void goUpLevel () {
		// The parent's second attribute serves as the XPath selector for the level above, so every
		// parent must carry it. The view then returns to the start.
		setXmlNodes(getParentNode().Attributes[1].Value);
		jumpToStart();
	}
	
	///<sumary>
	///Sets the location x,y, width and height of the control list.
	///</sumary>
	public void setRect (Rect newRect) {
		this.Box = newRect;
		Width = (int)this.Box.width;
		Height = (int)this.Box.height;
		X = (int)this.Box.x;
		Y = (int)this.Box.y;
		
		if (horizontal) {
			// The gap is a tenth of the cross-axis size: the height when horizontal, the width
			// when vertical.
			itemGap = (int)(Height / 10f);
		} else {
			itemGap = (int)(Width / 10f);
		}
		ResetLength ();
	}
	
	///<sumary>
	///Scroll forwards in the list by one unit.
	///</sumary>
	public void goForward () {
		if (horizontal) {
			// Forward means a more negative offset. The result is clamped to the start or end
			// position.
			itemOffset -= (itemIconWidth + itemGap);
		} else {
			itemOffset -= (itemIconHeight + itemGap);
		}
		if (beyondStart ()) {
			jumpToStart ();
		} else if (beyondEnd ()) {
			jumpToEnd ();
		}
	}
	
	public void goForward (int offset) {
		if (horizontal) {
			itemOffset -= (offset * (itemIconWidth + itemGap));
		} else {
			itemOffset -= (offset * (itemIconHeight + itemGap));
		}
		if ( this.beyondStart ()) {
			this.jumpToStart ();
		} else if (this.beyondEnd ()) {
			this.jumpToEnd ();
		}
	}
		
	///<sumary>
	///Scroll forwards in the list by one unit. Ignore bounds.
	///</sumary>	
	public void forceGoForward () {
		// No clamping here, so the view can pass either end until a later clamped move or momentum
		// step pulls it back.
		if (horizontal) {
			itemOffset -= (itemIconWidth + itemGap);
		} else {
			itemOffset -= (itemIconHeight + itemGap);
		}
	}
	
	///<sumary>
	///Scroll backwards in the list by one unit.
	///</sumary>	
	public void goBackward () {
		if (horizontal) {
			itemOffset += (itemIconWidth + itemGap);
		} else {
			itemOffset += (itemIconHeight + itemGap);
		}
		if (beyondStart ()) {
			jumpToStart ();
		} else if (beyondEnd ()) {
			jumpToEnd ();
		}
	}
	
	///<sumary>
	///Scroll backwards in the list by <paramref name="offset"/> units.
	///</sumary>	
	public void goBackward (int offset) {
		if (horizontal) {
			itemOffset += (offset * (itemIconWidth + itemGap));
		} else {
			itemOffset += (offset * (itemIconHeight + itemGap));
		}
		if (beyondStart ()) {
			jumpToStart ();
		} else if (beyondEnd ()) {
			jumpToEnd ();
		}
	}
	
	///<sumary>
	///Scroll backwards in the list by one unit. Ignore bounds.
	///</sumary>	
	public void forceGoBackward () {
		if (horizontal) {
			itemOffset += (itemIconWidth + itemGap);
		} else {
			itemOffset += (itemIconHeight + itemGap);
		}
	}
		
	///<sumary>
	///Sets the offset of the view to a specified node <paramref name="index"/>. Checks to see if
	///it will place it outside the range of the menu.
	///</sumary>	
	public void setPosition (int position) {
		if (horizontal) {
			// Puts item position at the leading edge; position 2 with a 110 px pitch gives -220.
			// Only the end is checked.
			itemOffset = -position * (itemIconWidth + itemGap);
		} else {
			itemOffset = -position * (itemIconHeight + itemGap);
		}
		if (beyondEnd ()) {
			jumpToEnd ();
		}
	}
		
		
	///<sumary>
	///Sets the position of the view relative to the pane (0-1). 0.5 means its in the middle.
	///</sumary>	
	public void setPosition (float position) {
		if (position >= 0 && position <= 1) {
			// Sets a fraction of Length: 0.5 with Length -250 gives -125. Values outside 0 to 1
			// are ignored and the view stays put.
			itemOffset = (int)Mathf.Round (position * Length);
		}
	}
	
	///<sumary>
	///Gets the percentage of the way down the pane the item is.
	///</sumary>	
	public float getPosition () {
		// Inverse of the float setPosition: -125 over -250 gives 0.5.
		return (float)itemOffset / Length;
	}
}
