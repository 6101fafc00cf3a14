/*
 * Draws the whole garden interface each frame with Unity's immediate-mode GUI and turns button
 * clicks into changes to the shared fields that the rest of the class reads. The method runs as a
 * fixed priority cascade. The title and movie checks come first, then the HUD, then modal layers
 * in order: purchase panel (pay), confirm dialog (msd), error (err), wait message (ver), unlock
 * prompt (unl) and instant-finish prompt (fin). Each modal layer returns early, so nothing below
 * it is drawn or clickable. After the modals, the panel chosen by mn is drawn (0 garden, 1 menu, 3
 * shop, 4 social, 7 settings), followed by the level bar and the selected-item strip. Server work
 * goes through the load and save coroutines.
 */
using System;
using UnityEngine;

public partial class garden : MonoBehaviour
{
		public virtual void  OnGUI ()
		{
			// Screen size is read again on every call, so every rectangle below scales with the
			// current resolution as fractions of width and height.
			sw = Screen.width;
			sh = Screen.height;
			// Runs whenever sun is 0. It sets ambient light to 0.7 and volume to full, and picks a
			// lower sunshine value for the listed screen widths.
			if (sun == 0) {
				amb = 0.7f;
				vol = 1;
				if (sw == 1136 || sw == 1024 || sw == 2048) {
					sun = 0.3f;
				} else {
					sun = 0.5f;
				}
				// The "r" preference gets half the sunshine value here and in settings mode 0; the
				// Movie button and settings with mn2 not 0 store the full value instead.
				PlayerPrefs.SetFloat ("r", sun / 2);
			}
//title
			if (demo != 0) {
				GUI.DrawTexture (new Rect (sw * 0.2f, sh * 0.12f, sw * 0.6f, sw * 0.18f), tit);
				GUI.skin = skin2;
				GUI.skin.label.fontSize = 60;
				// Play leaves the title screen, clears the scene and all data, then asks the
				// server for the initial load.
				if (GUI.Button (new Rect (sw * 0.45f, sh * 0.5f, sw * 0.1f, sw * 0.1f), "Play")) {
					demo = 0;
					clear ();
					clearall ();
					StartCoroutine (load ("ini=1"));
				}
				// These font sizes are changed on skin2, which is still the active skin at this
				// point. Every later use of skin2 therefore draws at 24.
				GUI.skin.button.fontSize = 24;
				GUI.skin.label.fontSize = 24;
				GUI.skin.box.fontSize = 24;
				GUI.skin = skin;
			}
			// Movie mode (set by the Movie button) stops here, so only the title, if shown, is
			// drawn.
			if (mn == 100) {
				return;
			}
			// The debug button shows live state values in its label. Clicking it quits the
			// application.
			if (deb != 0 && GUI.Button (new Rect (sw * 0, sh * 0.8f, sw * 0.4f, sh * 0.1f), sw + "flt:" + flt + "," + fll + " sel:" + sel + " d:" + d + " xz:" + mx + "," + mz + " " + fin + tch)) {
				Application.Quit ();
			}
			GUI.skin = skin;
			GUI.DrawTexture (new Rect (sw * 0, sh * 0, sw * 0.2f, sw * 0.05f), box);
			GUI.DrawTexture (new Rect (sw * 0.01f, sh * 0, sw * 0.05f, sw * 0.05f), gold);
			// The coin and gem counters show gp2 and pp2, not gp and pp.
			GUI.Label (new Rect (sw * 0.015f, sh * 0, sw * 0.2f, sw * 0.05f), string.Empty + gp2);
			GUI.DrawTexture (new Rect (sw * 0.8f, sh * 0, sw * 0.2f, sw * 0.05f), box);
			GUI.DrawTexture (new Rect (sw * 0.8f, sh * 0, sw * 0.05f, sw * 0.05f), gem);
			GUI.Label (new Rect (sw * 0.82f, sh * 0, sw * 0.2f, sw * 0.05f), string.Empty + pp2);
			// Index 0 is empty so that button number x from 1 to 10 indexes its label directly.
			// Entries 1–5 are gem packs and 6–10 are coin packs.
			string[] buy = new string[] {string.Empty, "20 Gems", "50 Gems", "110 Gems", "350 Gems", "600 Gems", "20000 Coins", "50000 Coins", "110000 Coins", "350000 Coins", "600000 Coins"};
			// Any non-zero pay, 1 or 2, opens the same purchase panel, which blocks everything
			// below it.
			if (pay>0) {
				if (query) {
							// While query is set, only the processing box and Cancel are shown,
							// not the product buttons.
							if(jp!=0){GUI.Box(new Rect(sw*0.3f,sh*0.3f,sw*0.4f,sh*0.4f),"購入処理中...");}else{GUI.Box(new Rect(sw*0.3f,sh*0.3f,sw*0.4f,sh*0.4f),"Processing...");}
				} else {
					for (int x = 1; x<=10; x++) {
						// x / 6 is integer division, giving 0 for x = 1–5 and 1 for x = 6–10. That
						// puts gems in a column at 0.5 of width and coins at 0.2. (x−1) % 5 + 2
						// picks rows 2–6, at 0.1 of height each. Example: x = 7 gives left 0.2sw
						// and top 0.3sh.
						if (GUI.Button (new Rect (sw * (0.5f - x / 6 * 0.3f), sh * ((x - 1) % 5 + 2) * 0.1f, sw * 0.3f, sh * 0.1f), buy[x])) {
							if (x == 1) {
								GoogleIAB.purchaseProduct ("gar20");
							}
							if (x == 2) {
								GoogleIAB.purchaseProduct ("gar50");
							}
							if (x == 3) {
								GoogleIAB.purchaseProduct ("gar110");
							}
							if (x == 4) {
								GoogleIAB.purchaseProduct ("gar350");
							}
							if (x == 5) {
								GoogleIAB.purchaseProduct ("gar600");
							}
							if (x == 6) {
								GoogleIAB.purchaseProduct ("garc20");
							}
							if (x == 7) {
								GoogleIAB.purchaseProduct ("garc50");
							}
							if (x == 8) {
								GoogleIAB.purchaseProduct ("garc110");
							}
							if (x == 9) {
								GoogleIAB.purchaseProduct ("garc350");
							}
							if (x == 10) {
								GoogleIAB.purchaseProduct ("garc600");
							}
							// Marks a purchase as pending and returns, so no other product button
							// can fire in the same frame.
							query = true;
							return;
						}
					}
				}
				// Cancel is drawn whether or not a query is pending. It resets the payment,
				// finish, touch and dialog-mode fields together.
				if (GUI.Button (new Rect (sw * 0.45f, sh * 0.8f, sw * 0.1f, sh * 0.1f), "Cancel")) {
					query = false;
					pay = 0;
					fin = 0;
					tch = 0;
					mn2 = 0;
				}
				return;
			}
			// mn2 decides what Yes does: 3 opens the purchase panel after a gem shortage, 2 opens
			// it after a coin shortage, and 1 sells the selected item.
			if (msd!=string.Empty) {
				GUI.Box (new Rect (sw * 0.2f, sh * 0.3f, sw * 0.6f, sh * 0.4f), string.Empty);
				GUI.Label (new Rect (sw * 0.2f, sh * 0.3f, sw * 0.6f, sh * 0.4f), msd);
				if (GUI.Button (new Rect (sw * 0.55f, sh * 0.7f, sw * 0.2f, sh * 0.1f), "Yes")) {
					if (mn2 == 3) {
						pay = 1;
					} else if (mn2 == 2) {
						pay = 2;
					} else if (mn2 == 1) {
						// Selling credits ysc(sel) coins and removes the item at the selected
						// cell. It then clears selection and dialog state and saves.
						gp += ysc (sel);
						// tch is raised around del and clearp and dropped to 0 again afterwards,
						// within this one click.
						tch = 1;
						del (mx, mz);
						clearp ();
						mn2 = 0;
						sel = 0;
						tch = 0;
						msd = string.Empty;
						StartCoroutine (save ());
					}
				}
				if (GUI.Button (new Rect (sw * 0.25f, sh * 0.7f, sw * 0.2f, sh * 0.1f), "No")) {
					// No cancels whatever action mn2 was holding, so a later Yes cannot replay it.
					mn2 = 0;
					msd = string.Empty;
				}
				return;
			}
			// Error and info messages, including quest texts, block the screen until OK is
			// clicked. OK also clears touch and selection.
			if(err!=string.Empty){GUI.Box(new Rect(sw*0.2f,sh*0.3f,sw*0.6f,sh*0.4f),string.Empty);
			GUI.Label(new Rect(sw*0.2f,sh*0.3f,sw*0.6f,sh*0.4f),err);
			if(GUI.Button(new Rect(sw*0.4f,sh*0.7f,sw*0.2f,sh*0.1f),"OK")){err=string.Empty;tch=0;sel=0;}return;}
			// ver has no button and blocks all input below it. It stays up until other code clears
			// it, such as the instant finish below.
			if (ver != string.Empty) {
				GUI.Box (new Rect (sw * 0.2f, sh * 0.3f, sw * 0.6f, sh * 0.4f), string.Empty);
				GUI.Label (new Rect (sw * 0.2f, sh * 0.3f, sw * 0.6f, sh * 0.4f), ver);
				return;
			}
			// Each pending friend request gets its own row, 0.1 of height apart. This layer does
			// not return, so the panels below stay usable.
			for (int x = 0; x<inv.Length; x++) {
			if (inv [x] != string.Empty) {
						if (jp == 0) {
								GUI.Box (new Rect (sw * 0.3f, sh * 0.3f + x * sh * 0.1f, sw * 0.38f, sh * 0.1f), inv [x] + " invited you.");
						} else {
								GUI.Box (new Rect (sw * 0.3f, sh * 0.3f + x * sh * 0.1f, sw * 0.38f, sh * 0.1f), inv [x] + "さんから友達依頼");
						}
										
						if (GUI.Button (new Rect (sw * 0.7f, sh * 0.3f + x * sh * 0.1f, sw * 0.08f, sh * 0.1f), "yes")) {
								// Accepting or declining sends the requester's ID to the server as
								// add or dec, together with the friend-list flags.
								StartCoroutine (load ("ld=1&fr=1&add=" + inv [x]));
						}
						if (GUI.Button (new Rect (sw * 0.8f, sh * 0.3f + x * sh * 0.1f, sw * 0.08f, sh * 0.1f), "no")) {
								StartCoroutine (load ("ld=1&fr=1&dec=" + inv [x]));
						}
				}
			}
			string ans;
			// The unlock prompt only appears in your own garden (gst empty). Its gem cost is 10
			// per missing level. Example: item level il = 12 and player level lv = 8 give (12 − 8)
			// × 10 = 40 gems.
			if (unl > 0 && gst == string.Empty) {
				if (jp == 0) {
					ans = "You can buy this item for coins at Level " + il [unl] + "\nOr unlock now for " + (il [unl] - lv) * 10 + " gems ?";
				} else {
					ans = "このアイテムはLv" + il [unl] + "になるとUnlock（解除）できます\nまたはジェム" + (il [unl] - lv) * 10 + "個を使って今すぐ解除購入しますか？";
				}
				GUI.skin= skin2;
				GUI.Box (new Rect (sw * 0.3f, sh * 0.3f, sw * 0.4f, sh * 0.4f), string.Empty);
				GUI.skin = skin;
				GUI.Label (new Rect (sw * 0.3f, sh * 0.3f, sw * 0.4f, sh * 0.4f), ans);
				if (GUI.Button (new Rect (sw * 0.52f, sh * 0.7f, sw * 0.15f, sh * 0.1f), "YES")) {
					// If gems are short, the confirm dialog is set with mn2 = 3 so its Yes leads
					// to the purchase panel. unl stays set, so this prompt comes back afterwards.
					if ((il [unl] - lv) * 10 > pp) {
						if (jp == 0) {
							msd = "Not enough gems\nDo you want to purchase gems?";
						} else {
							msd = "ジェムが足りません。購入しますか？";
						}
						mn2 = 3;
						return;
					}
					// Marks the item unlocked in lk, then charges the gems, closes the prompt and
					// saves.
					lk [unl] = 1;
					pp -= (il [unl] - lv) * 10;
					unl = 0;
					msd = string.Empty;
					StartCoroutine (save ());
				}
				if (GUI.Button (new Rect (sw * 0.32f, sh * 0.7f, sw * 0.15f, sh * 0.1f), "No")) {
					unl = 0;
					msd = string.Empty;
				}
				return;
			}
			if (fin > 0 && gst == string.Empty) {
				int zen;
				// The finish cost is the item's growth time kt divided by 5 and truncated, with a
				// minimum of 1 gem. Example: kt = 12 gives 2 gems, and kt = 3 gives 0, raised to
				// 1.
				zen = (int)(kt [sel] / 5);
				if (zen < 1) {
					zen = 1;
				}
				// Indices below 500 are flowers; 500 and above are decorations or buildings. This
				// only changes the wording.
				if (sel < 500) {
					if (jp == 0) {
						ans = "You can grow flower full instantly for " + zen + " gems.\nUse gems?";
					} else {
						ans = "ジェム " + zen + " 個を使って今すぐ花を100%に成長させることができます\n使用しますか？";
					}					
				} else {
					if (jp == 0) {
						ans = "You can finish building instantly for " + zen + " gems.\nUse gems?";
					} else {
						ans = "ジェム " + zen + " 個を使って今すぐ建物を100%に成長させることができます\n使用しますか？";
					}					
				}
				GUI.skin= skin2;
				GUI.Box (new Rect (sw * 0.3f, sh * 0.3f, sw * 0.4f, sh * 0.4f), string.Empty);
				GUI.skin = skin;
				GUI.Label (new Rect (sw * 0.3f, sh * 0.3f, sw * 0.4f, sh * 0.4f), ans);
				if (GUI.Button (new Rect (sw * 0.52f, sh * 0.7f, sw * 0.15f, sh * 0.1f), "YES")) {
					if (zen > pp) {
						if (jp == 0) {
							msd = "Not enough gems\nDo you want to purchase gems?";
						} else {
							msd = "ジェムが足りません。購入しますか？";
						}
						mn2 = 3;
						return;
					}
					tch = 1;
					fin = 1;
					// Grid arrays are offset by 20, so cell coordinates −20..20 map to indices
					// 0..40. The type at the selected cell is read from m.
					flt = m [mx + 20, mz + 20];
					lo2 = lo [mx + 20, mz + 20];
					print ("fin1:" + flt + " " + lo2);
					// A flower only needs its own cell set to age 98, with its timer restarted
					// now.
					if (flt < 500) {
						ag [mx + 20, mz + 20] = 98;
						ft [mx + 20, mz + 20] = Time.time;
					} else {
						// A larger item can cover several cells that share the same lo key. Every
						// cell in rows −max..max whose lo matches gets age 98. The empty-string
						// check keeps empty cells from matching each other.
						for(int z=-max;z<=max;z++){
							for (int x=-20; x<=20; x++) {
								if (lo[x+20,z+20]!= string.Empty && lo [mx + 20, mz + 20] == lo[x+20,z+20]) {
									print (lo2 + "fin:" + flt + " " + mx + "," + mz);
									ag [x + 20, z + 20] = 98;
									ft [x + 20, z + 20] = Time.time;
								}
							}
						}
						
					}
					coin3.Play ();
					// Gems are charged only after the ages are changed. Placement, finish, touch
					// and message state are then reset and the garden is saved.
					pp -= zen;
					flt = 0;
					fll = 0;
					tch = 0;
					fin = 0;
					msd = string.Empty;
					ver = string.Empty;
					StartCoroutine (save ());
				}
				if (GUI.Button (new Rect (sw * 0.32f, sh * 0.7f, sw * 0.15f, sh * 0.1f), "No")) {
					fin = 0;
					msd = string.Empty;
				}
				return;
			}
			//MENU
			if (mn == 4) {
				// The social panel is shown when mn is 4.
				GUI.Label (new Rect (sw * 0.3f, sh * 0.1f, sw * 0.25f, sw * 0.04f), "Your ID:" + id);
				if (GUI.Button (new Rect (sw * 0.46f, sh * 0.15f, sw * 0.05f, sw * 0.05f), "?")) {
					if (jp == 0) {
						err = "You can change your ID only once.\nID must be alphanumeric characters.\n(eg flower123)";
					} else {
						err = "IDは英字のみか英数字のみの組み合わせで一度だけ変更できます\n\n(例 flower123)";
					}
				}
				// The Change button only appears while idc is positive. Change and Invite share
				// one on-screen keyboard and are told apart by mn2 (1 changes the ID, 2 invites).
				if (idc > 0) {
					if (GUI.Button (new Rect (sw * 0.3f, sh * 0.15f, sw * 0.14f, sw * 0.05f), "Change")) {
						mn2 = 1;
						keyboard = iPhoneKeyboard.Open (string.Empty);
					}
				}
				GUI.Label (new Rect (sw * 0.62f, sh * 0.1f, sw * 0.2f, sw * 0.04f), "Input friend's ID");
				if (GUI.Button (new Rect (sw * 0.6f, sh * 0.15f, sw * 0.2f, sw * 0.05f), "Invite friends")) {
					mn2 = 2;
					keyboard = iPhoneKeyboard.Open (string.Empty);
				}
				// Each friend slot that is not empty gets a Visit button and a Del button. Visit
				// loads that friend's garden as gst and returns to the garden view with mn = 0.
				for (int i = 0; i<fid.Length; i++) {
					if (fid [i] != string.Empty) {
						if (GUI.Button (new Rect (sw * 0.3f, sh * 0.3f + i * sh * 0.1f, sw * 0.3f, sh * 0.1f), fid [i] + "  Visit")) {
							pn = 1;
							clearall ();
							StartCoroutine (load ("ini=1&gst=" + fid [i]));
							mn = 0; 
						}
						if (GUI.Button (new Rect (sw * 0.75f, sh * 0.3f + i * sh * 0.1f, sw * 0.08f, sh * 0.1f), "Del")) {
							StartCoroutine (load ("fr=1&del=" + fid [i]));
						}
					}
				}
				// Keyboard text is copied to inp only once the keyboard reports done.
				if (keyboard != null && keyboard.done == true) {
					inp = keyboard.text;
				}
				// The request URL is built from keyboard.text, escaped with Uri.EscapeDataString.
				// Clearing both inp and keyboard.text afterwards means it is sent only once. ver
				// then blocks the screen until the reply handling clears it.
				if (!String.IsNullOrEmpty (inp)) {
					if (mn2 == 1) {
						StartCoroutine (load ("idc=" + Uri.EscapeDataString (keyboard.text) + "&la=" + la));
						ver = "Sending...";
					} else {
						StartCoroutine (load ("mc=" + id + "&inv=" + Uri.EscapeDataString (keyboard.text) + "&la=" + la));
						ver = "ID Searching...";
					}
					inp = string.Empty;
					keyboard.text = string.Empty;
				}
				GUI.skin = skin2;
				// The close button's size and position come from bv, the same size factor the main
				// menu buttons use.
				if (GUI.Button (new Rect (sw * 0.85f - sw * bv / 4, sh * 0.2f - sw * bv / 4, sw * bv / 2, sw * bv / 2), "x")) {
					mn = 0;
					mn2 = 0;
				}
				return;
			}
			GUI.skin = skin;
			// Settings sliders apply their values live every frame. Only OK writes vol, amb and
			// sun to PlayerPrefs.
			if (mn == 7) { //setting
				if (jp != 0) {
					lab = "音量";
				} else {
					lab = "Volume";
				}
				GUI.Box (new Rect (sw * 0.25f, sh * 0.3f, sw * 0.1f, sh * 0.1f), lab + "\n" + Mathf.FloorToInt (vol * 100));
				vol = GUI.HorizontalSlider (new Rect (sw * 0.35f, sh * 0.34f, sw * 0.3f, sh * 0.1f), vol, 0f, 1f);
				bgm1.volume = vol;
				// Forest ambience and the quest-finish sound play at a fifth of the chosen volume;
				// the other sources use it unchanged.
				forest.volume = vol / 5;
				qfin.volume = vol / 5;
				water.volume = vol;
				coin3.volume = vol;
				if (jp != 0) {
					lab = "環境光";
				} else {
					lab = "Ambient\nLight";
				}
				GUI.Box (new Rect (sw * 0.25f, sh * 0.5f, sw * 0.1f, sh * 0.1f), lab);
				// Ambient light is limited to 0.3–1, so the scene can never go fully dark from
				// this slider.
				amb = GUI.HorizontalSlider (new Rect (sw * 0.35f, sh * 0.54f, sw * 0.3f, sh * 0.1f), amb, 0.3f, 1f);
				light1.light.intensity = amb;
				if (jp != 0) {
					lab = "太陽光";
				} else {
					lab = "Sunshine";
				}
				GUI.Box (new Rect (sw * 0.25f, sh * 0.7f, sw * 0.1f, sh * 0.1f), lab);
				sun = GUI.HorizontalSlider (new Rect (sw * 0.35f, sh * 0.74f, sw * 0.3f, sh * 0.1f), sun, 0f, 1f);
				if (mn2 == 0) {
					PlayerPrefs.SetFloat ("r", sun / 2);
				} else {
					PlayerPrefs.SetFloat ("r", sun);
				}
				if (GUI.Button (new Rect (sw * 0.45f, sh * 0.85f, sw * 0.1f, sh * 0.1f), "OK")) {
					PlayerPrefs.SetFloat ("vol", vol);
					PlayerPrefs.SetFloat ("amb", amb);
					PlayerPrefs.SetFloat ("sun", sun);
					tch = 0;
					mn = 0;
				}
				return;
			}
			GUI.skin = skin2;
			// The debug test button runs put with tes raised for just that call, then turns debug
			// mode off.
			if (deb != 0 && GUI.Button (new Rect (sw * 0.05f - sw * fv / 2, sh * 0.4f - sw * fv / 2, sw * fv, sw * fv), "test")) {
				tes = 1;
				put ();
				tes = 0;
				deb = 0;
			}
			// Quests only appears with nothing selected, on the main view, in your own garden.
			// quest() is called first, then the current quest que is marked active (1) if it was
			// 0. qu is only touched for que ≤ 5.
			if (sel == 0 && mn == 0 && gst == string.Empty && GUI.Button (new Rect (sw * 0.05f - sw * fv / 2, sh * 0.2f - sw * fv / 2, sw * fv, sw * fv), "Quests")) {
				quest ();
				if (que <= 5) {
					if (qu [que] == 0) {
						qu [que] = 1;
					}
				}
				// Quest 2 prepares a sample flower (fll = 6), moves its object to (1, 0, 1) and
				// taps the screen centre.
				if (que == 2) {
					fll = 6;
					fl [fll].transform.position = new Vector3 (1, 0, 1);
					tap (new Vector3 (sw * 0.5f, sh * 0.4f, 0));
				}
				// Quest 4 starts bees: it sets r6 and r4 and turns on bee emission. The bee hint
				// further down shows while r4 > 0.
				if (que == 4) {
					r6 = 500;
					r4 = 100;
					bee.emissionRate = 1;
				}
				tch = 1;
				if (jp != 0) {
					// The quest text is shown through the err dialog, picked from the Japanese or
					// English table. Quest 6 replaces it with a coming-soon note.
					err = (string)quej [que];
				} else {
					err = (string)quee [que];
				}
				if (que == 6) {
					if (jp != 0) {
						err = "追って追加されます";
					} else {
						err = "Coming soon..";
					}
				}
			}
			// Home is only shown while visiting a garden. It clears everything and reloads your
			// own garden.
			if (gst != string.Empty && GUI.Button (new Rect (sw * 0.05f - sw * fv / 2, sh * 0.9f - sw * fv / 2, sw * fv, sw * fv), "Home")) {
				clear ();
				clearall ();
				StartCoroutine (load ("ini=1"));
			}
			// Movie mode sets mn = 100, which hides the GUI from the next frame. It also switches
			// the main camera to perspective with a 0.1 near plane and starts the music and two
			// particle systems.
			if (sel == 0 && mn == 0 && GUI.Button (new Rect (sw * 0.95f - sw * fv / 2, sh * 0.2f - sw * fv / 2, sw * fv, sw * fv), "Movie")) {
				PlayerPrefs.SetFloat ("r", sun);
				mn = 100;
				forest.Stop ();
				Camera.main.orthographic = false;
				Camera.main.nearClipPlane = 0.1f;
				movieset ();
				bgm1.Play ();
				par3.Play ();
				par4.Play ();
			}
			// While an item is being placed (flt > 0), the OK, rotate and cancel icons are drawn
			// as plain textures at okx and sh − oky. OK only appears when can > 0.
			if (flt > 0) {
				if (can > 0) { //ok
					GUI.DrawTexture (new Rect (okx + sw * 0.06f, sh - oky, sw * 0.08f, sw * 0.08f), yes);
				}
				GUI.DrawTexture (new Rect (okx - sw * 0.04f, sh - oky, sw * 0.08f, sw * 0.08f), rot);
				GUI.DrawTexture (new Rect (okx - sw * 0.14f, sh - oky, sw * 0.08f, sw * 0.08f), no);
			}
			if (mn == 0) {
				// Sell and Move need a fully grown item: age above 98. That is the same limit at
				// which the Finish button below disappears.
				if (gst == string.Empty && sel > 0 && flt == 0 && ag [mx + 20, mz + 20] > 98) {
					if (GUI.Button (new Rect (sw * 0.8f, sh - sw * 0.1f, sw * 0.1f, sw * 0.1f), "Sell")) {
						ys = ysc (sel);
						msd = "Do you really want to sell for " + ys + " Coins?";
						mn2 = 1;
					}
				}
				if (gst == string.Empty && sel > 0 && flt == 0 && ag [mx + 20, mz + 20] > 98) {
					if (GUI.Button (new Rect (sw * 0.7f, sh - sw * 0.1f, sw * 0.1f, sw * 0.1f), "Move")) {
						// Move keeps the item's direction in d2 and removes it from the grid. It
						// then re-enters placement with the same item in flt, remembers the old
						// cell in mx2/mz2 and leaves a red marker at the old position.
						d2 = di [mx + 20, mz + 20];	
						del (mx, mz);
						flt = sel;
						mx2 = mx;
						mz2 = mz;
						flm (mx, mz);
						Instantiate (red, new Vector3 (mx, 0.01f, mz), red.transform.rotation);
					}
				}
				// "+" starts placing the item kept in fll.
				if (fll > 0) {
					if (GUI.Button (new Rect (sw * 0.6f, sh - sw * 0.1f, sw * 0.1f, sw * 0.1f), "+")) {
						flt = fll;
					}
				}
				// Opening the menu resets bv to 0.01, a tiny button size factor for the menu
				// buttons that follow.
				if (sel == 0 && GUI.Button (new Rect (sw * 0.95f - sw * fv / 2, sh - sw * 0.05f - sw * fv / 2, sw * fv, sw * fv), "Menu")) {
					mn = 1;
					bv = 0.01f;
				}
				if (gst == string.Empty && que > 0 && que < 6 && qu [que] == 0) {
					// Time.time * 50 % 20 cycles from 0 to 20 pixels, so hint arrows slide upward
					// and snap back. Example: t = 0.3 s gives 15, so the arrow sits 15 px higher.
					// This arrow points at Quests while the current quest (1–5) has not started.
					GUI.DrawTexture (new Rect (sw * 0, sh * 0.05f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
				}
				if (gst == string.Empty) {
					// While quest 1, 3 or 5 is active and nothing is being placed, an arrow points
					// at the Menu button.
					if (qu [1] == 1 || qu [3] == 1 || qu [5] == 1) {
						if (flt == 0) {
							GUI.DrawTexture (new Rect (sw * 0.9f, sh * 0.75f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
						}
					}
				}
				if (gst == string.Empty && flt > 0) {
					if (que == 1 || que == 2) {
						if (qu [que] == 1) {
							// During placement for quest 1 or 2, the arrow points at OK once the
							// spot is valid (can == 1). Otherwise a drag hint is shown.
							if (can == 1) {
								GUI.DrawTexture (new Rect (okx + sw * 0.05f, sh - oky - sw * 0.05f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
							} else {
								GUI.DrawTexture (new Rect (sw * 0.6f, sh * 0.5f, sw * 0.1f, sw * 0.1f), arf);
								GUI.skin = skin;
								if (jp != 0) {
									lab = "ドラッグで花を移動できます";
								} else {
									lab = "You can drag to move";
								}
								GUI.Box (new Rect (sw * 0.7f, sh * 0.5f, sw * 0.3f, sw * 0.1f), lab);
								GUI.skin = skin2;
							}
						}
					}
				}
				// Quest 2 points its arrow at the "+" button.
				if (gst == string.Empty && qu [2] == 1 && flt == 0) {
					GUI.DrawTexture (new Rect (sw * 0.6f, sh * 0.75f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
				}
				if (gst == string.Empty && r4 > 0) {
					GUI.skin = skin;
					if (jp != 0) {
						lab = "\nハチが飛んできた!\n\nタップで捕まえましょう";
					} else {
						lab = "\nBees flynig around!\n\nTap to catch them.";
					}
					GUI.Box (new Rect (sw * 0.2f, sh * 0.2f, sw * 0.6f, sw * 0.15f), lab);
					GUI.skin = skin2;
					GUI.DrawTexture (new Rect (sw * 0.45f, sh * 0.4f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
				}
			} else if (mn == 1) {
				if (jp != 0) {
					lab = "お水";
				} else {
					lab = "Watering";
				}
				// Watering plays the water sound, activates the rain objects and switches to mn =
				// 2, which has no panel of its own here. It also resets wt2 to 0.
				if (GUI.Button (new Rect (sw * 0.3f - sw * bv / 2, sh * 0.4f - sw * bv / 2, sw * bv, sw * bv), lab)) {
					water.Play ();
					rain.SetActiveRecursively (true);
					raind.SetActiveRecursively (true);
					mn = 2;
					wt2 = 0;
				}
				if (gst == string.Empty && qu [3] == 1) {
					GUI.DrawTexture (new Rect (sw * 0.25f, sh * 0.25f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
				}
				if (jp != 0) {
					lab = "ショップ";
				} else {
					lab = "Store";
				}
				// Store opens the shop on the flower category (fs = 0, fe = 35) and resets the
				// direction fields d and d2.
				if (gst == string.Empty && GUI.Button (new Rect (sw * 0.5f - sw * bv / 2, sh * 0.4f - sw * bv / 2, sw * bv, sw * bv), lab)) {
					mn = 3;
					d = 0;
					d2 = 0;
					fs = 0;
					fe =35;
				}
				if (gst == string.Empty) {
					if (qu [1] == 1 || qu [5] == 1) {
						GUI.DrawTexture (new Rect (sw * 0.45f, sh * 0.25f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
					}
				}
				if (jp != 0) {
					lab = "配合";
				} else {
					lab = "Mixing\nSpecies";
				}
				// Mixing Species is drawn as a grey label only, with no button.
				if (gst == string.Empty) {
					GUI.Label (new Rect (sw * 0.7f - sw * bv / 2, sh * 0.4f - sw * bv / 2, sw * bv, sw * bv), grey);
					GUI.skin = skin;
					GUI.Label (new Rect (sw * 0.7f - sw * 0.08f, sh * 0.4f - sw * 0.08f, sw * 0.16f, sw * 0.16f), lab);
					GUI.skin = skin2;
				}
				if (jp != 0) {
					lab = "Coinや\nGemを買う";
				} else {
					lab = "Buy\nCoins\n&Gems";
				}
				// Buy Coins & Gems sets pay = 1, which opens the purchase panel from the next
				// frame.
				if (gst == string.Empty && GUI.Button (new Rect (sw * 0.3f - sw * bv / 2, sh * 0.7f - sw * bv / 2, sw * bv, sw * bv), lab)) {
					pay = 1;
				}
				if (jp != 0) {
					lab = "友達";
				} else {
					lab = "Social";
				}
				if (gst == string.Empty && GUI.Button (new Rect (sw * 0.5f - sw * bv / 2, sh * 0.7f - sw * bv / 2, sw * bv, sw * bv), lab)) {
					mn = 4;
				}
				if (jp != 0) {
					lab = "設定";
				} else {
					lab = "Settings";
				}
				// Settings also sets tch to 1 and opens mn = 7.
				if (gst == string.Empty && GUI.Button (new Rect (sw * 0.7f - sw * bv / 2, sh * 0.7f - sw * bv / 2, sw * bv, sw * bv), lab)) {
					tch = 1;
					mn = 7;
				}
				if (GUI.Button (new Rect (sw * 0.85f - sw * bv / 4, sh * 0.2f - sw * bv / 4, sw * bv / 2, sw * bv / 2), "x")) {
					mn = 0;
				}
			} else if (mn == 3) { //shop   
				if (GUI.Button (new Rect (sw * 0.85f - sw * bv / 4, sh * 0.2f - sw * bv / 4, sw * bv / 2, sw * bv / 2), "x")) {
					mn = 1;
				}
				if (deb != 0 && GUI.Button (new Rect (sw * 0.8f, sh * 0.35f, sw * 0.12f, sw * 0.07f), "V")) {
					vy -= sh;
				}
				if (deb != 0 && GUI.Button (new Rect (sw * 0.8f, sh * 0.25f, sw * 0.12f, sw * 0.07f), "^")) {
					vy += sh;
				}
				if (jp != 0) {
					lab = "お花";
				} else {
					lab = "Flower";
				}
				if (GUI.Button (new Rect (sw * 0.03f, sh * 0.35f, sw * 0.1f, sw * 0.1f), lab)) {
					fs = 0;
					fe =35;
				}
				if (jp != 0) {
					lab = "飾り";
				} else {
					lab = "Deco";
				}
				if (GUI.Button (new Rect (sw * 0.03f, sh * 0.5f, sw * 0.1f, sw * 0.1f), lab)) {
					fs = 500;
					fe =40;
				}
				if (jp != 0) {
					lab = "土地";
				} else {
					lab = "Land";
				}
				if (GUI.Button (new Rect (sw * 0.03f, sh * 0.65f, sw * 0.1f, sw * 0.1f), lab)) {
					fs = 999;
					fe = 0;
				}
				if (fs == 999) {
					// The expansion price grows as 100^(1 + max/9), truncated. Example: max = 9
					// gives 10000 coins, and max = 4 gives about 774.
					yy = (int)Mathf.Pow (100, 1 + max / 9f);
					GUI.Box (new Rect (sw * 0.2f, sh * 1 / 3 + by + vy, sw * 0.6f, sh * 0.32f), string.Empty);
					if (max >= 20) {
						if (jp != 0) {
							lab = "現バージョンではこれ以上拡大はできません";
						} else {
							lab = "Can not expand any more currenty.";
						}
						GUI.Label (new Rect (sw * 0.35f, sh * 1 / 3 + by + vy + sh * 0.1f, sw * 0.6f, sh * 0.32f), lab);
					} else {
						// Expansion is allowed from level max×2−4; for example, max = 9 needs
						// level 14. At max ≥ 20, only a limit message is shown.
						if (lv >= max * 2 - 4) {
							if (jp != 0) {
								lab = yy + "コインでガーデンを\n2マス拡張しますか？";
							} else {
								lab = "Expand your garden for " + yy + "coins?";
							}
							GUI.Label (new Rect (sw * 0.35f, sh * 1 / 3 + by + vy + sh * 0.1f, sw * 0.6f, sh * 0.32f), lab);
							if (jp != 0) {
								lab = "拡張";
							} else {
								lab = "expand";
							}
							if (GUI.Button (new Rect (sw * 0.65f, sh * 1 / 3 + by + vy + sh * 0.13f, sw * 0.1f, sw * 0.1f), lab)) {
								// A coin shortage sets the confirm dialog with mn2 = 2, so Yes
								// opens the purchase panel.
								if (gp < yy) {
									mn2 = 2;
									if (jp != 0) {
										msd = "コインが足りません。購入しますか？";
									} else {
										msd = "Not enough coins\nDo you want to purchase coins?";
									}
									return;
								}
								gp -= yy;
								// Each expansion adds 2 to max and finishes quest 5 if it is
								// active. After saving, the scene is cleared and rebuilt with ini
								// raised during put.
								max += 2;
								mn = 0;
								if (qu [5] == 1) {
									comp ();
								}
								StartCoroutine (save ());
								clear ();
								ini = 1;
								put ();
								ini = 0;
							}
						} else {
							if (max < 20) {
								if (jp != 0) {
									lab = "レベル" + (max * 2 - 4) + "になると拡張できます";
								} else {
									lab = "Available at Level " + (max * 2 - 4);
								}
								GUI.Label (new Rect (sw * 0.4f, sh * 1 / 3 + by + vy + sh * 0.1f, sw * 0.6f, sh * 0.32f), lab);
							}
						}
					}
				} else {
					// Rows run from x = 1 to fe−1 at sh·x/3, so about three fit on a screen.
					// Flowers go through the order table fo; deco uses x directly. The item index
					// is fs + ff.
					for (int x=1; x<fe; x++) {
						if (fs == 0) {
							ff = fo [x];
						} else {
							ff = x;
						}
						yy = ky [fs + ff];
						GUI.Box (new Rect (sw * 0.2f, sh * x / 3 + by + vy, sw * 0.6f, sh * 0.32f), string.Empty);
						GUI.Label (new Rect (sw * 0.21f - 2, sh * x / 3 + by + vy + sh * 0.05f - 2, sw * 0.2f + 4, sw * 0.2f + 4), whi);
						GUI.Label (new Rect (sw * 0.21f, sh * x / 3 + by + vy + sh * 0.05f, sw * 0.2f, sw * 0.2f), ic [fs + ff]);
						GUI.Label (new Rect (sw * 0.4f, sh * x / 3 + by + vy + sh * 0.1f, sw * 0.6f, sh * 0.32f), "Buy      " + yy);
						GUI.Label (new Rect (sw * 0.4f, sh * x / 3 + by + vy + sh * 0.15f, sw * 0.6f, sh * 0.32f), "Sell      " + ysc (fs + ff));
						// kt is the growth time in hours. Under 0.016 it is shown in seconds,
						// exactly 0.0167 shows as 1 minute, under 1 in minutes, exactly 1 as 1
						// hour, otherwise in hours. Example: kt = 0.25 becomes 15 minutes.
						if (kt [fs + ff] < 0.016f) { 
							lab = Mathf.Round (kt [fs + ff] * 3600) + " seconds";
						} else if (kt [fs + ff] == 0.0167f) {
							lab = "1 minute";
						} else if (kt [fs + ff] < 1) {
							lab = Mathf.Round (kt [fs + ff] * 60) + " minutes";
						} else if (kt [fs + ff] == 1) {
							lab = "1 hour";
						} else {
							lab = kt [fs + ff] + " Hours";
						}
						GUI.Label (new Rect (sw * 0.4f, sh * x / 3 + by + vy + sh * 0.2f, sw * 0.6f, sh * 0.32f), "Growth   " + lab);
						
						GUI.DrawTexture (new Rect (sw * 0.448f, sh * x / 3 + sh * 0.1f + by + vy, sw * 0.025f, sw * 0.025f), gold);
						GUI.DrawTexture (new Rect (sw * 0.448f, sh * x / 3 + sh * 0.15f + by + vy, sw * 0.025f, sw * 0.025f), gold);
						if (jp != 0) {
							GUI.Label (new Rect (sw * 0.4f, sh * x / 3 + by + vy + sh * 0.05f, sw * 0.6f, sh * 0.32f), fnam [fs + ff]);
						} else {
							GUI.Label (new Rect (sw * 0.4f, sh * x / 3 + by + vy + sh * 0.05f, sw * 0.6f, sh * 0.32f), enam [fs + ff]);
						}
						if (lk [fs + ff] > 0) {
							// BUY starts placement of this item (flt), clears selection, returns
							// to the garden and taps the screen centre.
							if (GUI.Button (new Rect (sw * 0.65f, sh * x / 3 + by + vy + sh * 0.13f, sw * 0.1f, sw * 0.1f), "BUY")) {
								flt = fs + ff;
								d = 0;
								d2 = 0;
								sel = 0;
								mn = 0;
								tap (new Vector3 (sw * 0.5f, sh * 0.4f, 0));
							}
							if (qu [1] == 1 && x == 1) {
								// The quest 1 arrow on the first row is kept at or above 0.9 of
								// the height so it stays visible.
								float top = sh * x / 3 + by + vy + sh * 0.03f;
								if (top > sh * 0.9f) {
									top = sh * 0.9f;
								}
								GUI.DrawTexture (new Rect (sw * 0.65f, top - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
							}
						} else {
							GUI.skin = skin;
							GUI.Label (new Rect (sw * 0.25f, sh * x / 3 + by + vy + sh * 0.15f, sw * 0.1f, sw * 0.1f), @lock);
							GUI.Box (new Rect (sw * 0.2f, sh * x / 3 + by + vy, sw * 0.6f, sh * 0.32f), "\n\n\n\nUnlocked at Level " + il [fs + ff] + "   ");
							// For locked items, the button shows the gem price. Clicking it sets
							// unl, which opens the unlock prompt from the next frame.
							if (GUI.Button (new Rect (sw * 0.62f, sh * x / 3 + by + vy + sh * 0.2f, sw * 0.18f, sw * 0.07f), (il [fs + ff] - lv) * 10 + " Unlock")) {
								unl = fs + ff;
							}
							GUI.Label (new Rect (sw * 0.62f, sh * x / 3 + by + vy + sh * 0.23f, sw * 0.04f, sw * 0.04f), gem);
							GUI.skin = skin2;
						}
					}
				}
				if (gst == string.Empty) {
					if (qu [5] == 1) {
						// For quest 5, the arrow points at the Land tab until that category is
						// open, then at the expand button.
						if (fs == 0) {
							GUI.DrawTexture (new Rect (sw * 0.03f, sh * 0.55f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
						} else {
							GUI.DrawTexture (new Rect (sw * 0.65f, sh * 0.4f - Time.time * 50 % 20, sw * 0.1f, sw * 0.1f), ar1);
						}
					}
				}
			}
			GUI.skin = skin;
			GUI.DrawTexture (new Rect (sw * 0.333f, sh * 0, sw * 0.333f, sw * 0.05f), box);
			GUI.Label (new Rect (sw * 0.3f, sh * 0, sw * 0.2f, sw * 0.05f), "Level " + lv);
			GUI.Label (new Rect (sw * 0.45f, sh * 0, sw * 0.05f, sw * 0.05f), "XP");
			// The XP bar is 0.148 of the width scaled by xp / nl[lv]. Example: xp = 50 with nl[lv]
			// = 200 fills a quarter.
			GUI.DrawTexture (new Rect (sw * 0.502f, sh * 0.027f, sw * 0.148f * xp / nl [lv], sw * 0.015f), barg);
			GUI.DrawTexture (new Rect (sw * 0.5f, sh * 0.02f, sw * 0.15f, sw * 0.02f), barb);
			if (!String.IsNullOrEmpty (gst)) {
				GUI.Box (new Rect (sw * 0.3f, sh * 0.1f, sw * 0.4f, sw * 0.05f), gst + "'s Garden");
			}
			
			// The status strip for the selected item appears only on the main view, with nothing
			// being placed.
			if (mn == 0 && flt == 0 && sel > 0) {
				GUI.DrawTexture (new Rect (sw * 0, sh - sw * 0.05f, sw * 0.6f, sw * 0.05f), waku16);
				if (jp != 0) {
					// Growth is shown as age + 1 percent, so age 98 reads 99%. The bar uses age /
					// 101 of 0.1 of the width.
					lab = fnam [sel] + "    成長度:" + (ag [mx + 20, mz + 20] + 1) + "%";
				} else {
					lab = enam [sel] + "    Growth:" + (ag [mx + 20, mz + 20] + 1) + "%";
				}
				GUI.Label (new Rect (sw * 0, sh - sw * 0.05f, sw * 0.3f, sw * 0.05f), lab);
				GUI.DrawTexture (new Rect (sw * 0.302f, sh * 0.948f, sw * 0.1f * ag [mx + 20, mz + 20] / 101, sh * 0.017f), barg);
				GUI.DrawTexture (new Rect (sw * 0.3f, sh * 0.945f, sw * 0.1f, sh * 0.02f), barb);
				GUI.skin = skin2;
				// Finish only appears below age 99. It sets fin, which opens the instant-finish
				// prompt from the next frame.
				if (ag [mx + 20, mz + 20] < 99) {
					if (GUI.Button (new Rect (sw * 0.42f, sh - sw * 0.05f, sw * 0.1f, sw * 0.05f), "Finish")) {
						fin = 1;
					}
				}
				if (GUI.Button (new Rect (sw * 0.55f, sh - sw * 0.07f, sw * 0.05f, sw * 0.05f), "x")) {
					sel = 0;
					clearp ();
				}
			}
		}
}
