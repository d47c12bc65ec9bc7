/*
 * Holds the form's handlers for redoing zone edits, setting the zone numbers of each case, and
 * copying and pasting selected boundary points, plus the helpers they share. Redo moves the active
 * field set's step counter forward and copies that step's three zones into fsCurrent. It then
 * rebuilds the filled zone arrays with GetAllPhysicsPoints and the screen arrays with
 * PhysicsToScreen, and repaints. GetAllPhysicsPoints and GetAllPoints fill the gaps between set
 * points along evenly spaced scan rays, in physics and in screen coordinates. Copy stores selected
 * points in physics coordinates so paste can clamp them to the selected zone's distance limit.
 * DoCheckSum computes a 2-byte CRC-16 with the same parameters as Modbus RTU.
 */
using System ;
using System.Collections ;
using System.Drawing ;
using System.IO.Ports ;
using System.Management ;
using System.Windows.Forms ;
using System.Xml.XPath ;
using System.Drawing.Drawing2D ;
using Microsoft.Reporting.WinForms ;
using RALTAVEL ;

namespace RALTAVEL
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : Form
	{
		/// <summary>
		/// Re-applies the next stored edit step for the active field set; each of the 16 field sets
		/// has its own list alEdit1..alEdit16 and its own counter iCurrentStep1..iCurrentStep16.
		/// </summary>
		private void tsbRedo_Click(object sender, EventArgs e)
		{
			try
			{
				// Drops any selection and drag or pie anchors first, so none of them can point
				// into the zone geometry that is about to be replaced.
				alSelected.Clear();
				pNow = PointF.Empty;
				pNext = PointF.Empty;
				pStart = PointF.Empty;
				pEnd   = PointF.Empty ;
				iNoEnd = 0 ;
				iNoStart = 0 ;
				pMoveStart = PointF.Empty;
				pPieStart = new PointF();
				pPieEnd   = new PointF();


				EditStep es ;

				// iCurrentFieldSet is 0-based while the list and counter names are 1-based, so set
				// 0 uses alEdit1 and iCurrentStep1. A value outside 0..15 matches no branch, and
				// only the rebuild below runs.
				if(iCurrentFieldSet == 0)
				{
					// The counter moves before the index is read. With Count 5 and the counter at
					// 3, it becomes 4, which equals Count - 1, so Redo is disabled and step 4 is
					// applied. If the counter is already at the end, the indexer throws and the
					// catch below shows the message.
					iCurrentStep1 ++ ;

					if(alEdit1.Count - 1 == iCurrentStep1)
					{
						tsbRedo.Enabled = false ;
					}

			
					es = (EditStep) alEdit1[iCurrentStep1] ;

					// pAlarm goes into pfProtectZone2, and pProtect3 into zone 3. CopyTo throws if
					// a destination array is shorter than its source.
					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				
				}
				else if (iCurrentFieldSet == 1)
				{
					iCurrentStep2 ++ ;

					if(alEdit2.Count - 1 == iCurrentStep2)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit2[iCurrentStep2] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 2)
				{
					iCurrentStep3 ++ ;

					if(alEdit3.Count - 1 == iCurrentStep3)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit3[iCurrentStep3] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 3)
				{
					iCurrentStep4 ++ ;

					if(alEdit4.Count - 1 == iCurrentStep4)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit4[iCurrentStep4] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 4)
				{
					iCurrentStep5 ++ ;

					if(alEdit5.Count - 1 == iCurrentStep5)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit5[iCurrentStep5] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 5)
				{
					iCurrentStep6 ++ ;

					if(alEdit6.Count - 1 == iCurrentStep6)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit6[iCurrentStep6] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 6)
				{
					iCurrentStep7 ++ ;

					if(alEdit7.Count - 1 == iCurrentStep7)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit7[iCurrentStep7] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 7)
				{
					iCurrentStep8 ++ ;

					if(alEdit8.Count - 1 == iCurrentStep8)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit8[iCurrentStep8] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 8)
				{
					iCurrentStep9 ++ ;

					if(alEdit9.Count - 1 == iCurrentStep9)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit9[iCurrentStep9] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 9)
				{
					iCurrentStep10 ++ ;

					if(alEdit10.Count - 1 == iCurrentStep10)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit10[iCurrentStep10] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 10)
				{
					iCurrentStep11 ++ ;

					if(alEdit11.Count - 1 == iCurrentStep11)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit11[iCurrentStep11] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 11)
				{
					iCurrentStep12 ++ ;

					if(alEdit12.Count - 1 == iCurrentStep12)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit12[iCurrentStep12] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 12)
				{
					iCurrentStep13 ++ ;

					if(alEdit13.Count - 1 == iCurrentStep13)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit13[iCurrentStep13] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 13)
				{
					iCurrentStep14 ++ ;

					if(alEdit14.Count - 1 == iCurrentStep14)
					{
						tsbRedo.Enabled = false ;
					}
				
					es = (EditStep) alEdit14[iCurrentStep14] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 14)
				{
					iCurrentStep15 ++ ;

					if(alEdit15.Count - 1 == iCurrentStep15)
					{
						tsbRedo.Enabled = false ;
					}

				
					es = (EditStep) alEdit15[iCurrentStep15] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}
				else if (iCurrentFieldSet == 15)
				{
					iCurrentStep16 ++ ;

					if(alEdit16.Count - 1 == iCurrentStep16)
					{
						tsbRedo.Enabled = false ;
					}

					es = (EditStep) alEdit16[iCurrentStep16] ;

					es.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
					es.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
					es.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
				}

			
				// Filled arrays are rebuilt from the restored corner points; they are not stored
				// in the edit step.
				fsCurrent.pfAllProtectZone1 = GetAllPhysicsPoints(fsCurrent.pfProtectZone1);
				fsCurrent.pfAllProtectZone2 = GetAllPhysicsPoints(fsCurrent.pfProtectZone2);
				fsCurrent.pfAllProtectZone3 = GetAllPhysicsPoints(fsCurrent.pfProtectZone3);
 
				// The restored state comes from the edit history, so this clears the edited flag.
				bPointsEdited = false ;
				
				// Refreshes the screen-space copies that painting and hit-testing use, one per
				// scan index up to Program.iPointCount.
				for(int i =0; i< Program.iPointCount; i ++)
				{
					pProtectField [ i ] = PhysicsToScreen( fsCurrent.pfProtectZone1 [ i ] );
					pAlarmField [ i ] = PhysicsToScreen( fsCurrent.pfProtectZone2 [ i ] );
					pProtectZone3 [ i ] = PhysicsToScreen( fsCurrent.pfProtectZone3 [ i ] );
				}

				// Writes fsCurrent back into the settings list so the restored zones persist past
				// this handler.
				ps.alFieldSets [ iCurrentFieldSet ] = fsCurrent ;

				InitTools();
				
				// Only the thumbnail view of the active field set is repainted; picMain is
				// repainted below in every case.
				switch(iCurrentFieldSet)
				{
					case 0:
						picView1.Invalidate();
						break ;
					case 1:
						picView2.Invalidate();
						break ;
					case 2:
						picView3.Invalidate();
						break ;
					case 3:
						picView4.Invalidate();
						break ;
					case 4:
						picView5.Invalidate();
						break ;
					case 5:
						picView6.Invalidate();
						break ;
					case 6:
						picView7.Invalidate();
						break ;
					case 7:
						picView8.Invalidate();
						break ;
					case 8:
						picView9.Invalidate();
						break ;
					case 9:
						picView10.Invalidate();
						break ;
					case 10:
						picView11.Invalidate();
						break ;
					case 11:
						picView12.Invalidate();
						break ;
					case 12:
						picView13.Invalidate();
						break ;
					case 13:
						picView14.Invalidate();
						break ;
					case 14:
						picView15.Invalidate();
						break ;
					case 15:
						picView16.Invalidate();
						break ;
					 
				}
				
				
				picMain.Invalidate();
			}
			catch(Exception)
			{
				// Any exception in the steps above, including stepping past the last entry, ends
				// up here and shows a message box instead of propagating.
				MessageBox.Show("前进错误！");
			}
			
		}
		
		/// <summary>
		/// Folds each byte into the low byte of a 0xFFFF register, then shifts right 8 times.
		/// Whenever the bit shifted out is 1, the register is XORed with 0xA001. An empty packet
		/// returns { 0xFF, 0xFF }.
		/// </summary>
		private byte [] DoCheckSum( byte [] packet )
		{
			try
			{
				ushort crc = 0xFFFF;
				byte theHiByte = 0xFF ;
				byte theLoByte = 0xFF ;
				char checkBit = (char) 0 ;
				byte [] ret = null ;
			
				for ( int i=0; i<packet.Length; i++ ) 
				{
					crc ^= (ushort)((int)packet[i] & 0xff);	//XOR

					for ( int j=0; j<8; j++ ) 
					{
						checkBit = (char) (crc & 0x0001);
						// The mask clears bit 15 after the shift, so the shifted-in bit is always
						// 0.
						crc = (ushort) ( (crc >> 1) & 0x7FFF );
					
						if ( checkBit == 1 ) crc ^= (ushort)0xa001;	//XOR	
					}//for j, 逐bit循环
				}// for i, 逐byte循环
			
				// The result is little-endian: index 0 holds the low byte and index 1 the high
				// byte, the order in which they are appended to a frame.
				ret = new byte [ 2 ] ;
				ret [ 1 ] = theHiByte = (byte) ( ( crc >> 8 ) & 0xFF ) ;	//CRC高位 
				ret [ 0 ] = theLoByte = (byte) ( crc & 0xFF ) ;			//CRC低位 
		
				return ret;
			}
			catch( Exception e )
			{
				throw e;
			}
		}

		/// <summary>
		/// Menu entries reuse the toolbar handlers so both paths run the same download and upload
		/// code.
		/// </summary>
		private void tsmDownload_Click(object sender, System.EventArgs e)
		{
			this.tsbDownload_Click(sender,e) ;
		}

		private void tsmUpLoad_Click(object sender, System.EventArgs e)
		{
			this.tsbUpload_Click(sender,e) ;       
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ps.caseset [ 1 ].bZ4 = (byte) (this.cmbC2z4.SelectedIndex );
		}

		/// <summary>
		/// Pattern for every cmbCNzM handler: the combo for case N, zone M writes caseset[N-1].bZM.
		/// An enabled case stores SelectedIndex + 1, so the first item gives 1 and no selection
		/// (-1) gives 0. A disabled case always stores 0. Each handler marks the settings unsaved.
		/// </summary>
		private void cmbC1z1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[0].bEnabled)
			{
				ps.caseset[0].bZ1 = (byte) (cmbC1z1.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[0].bZ1 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC1z2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[0].bEnabled)
			{
				ps.caseset[0].bZ2 = (byte) (cmbC1z2.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[0].bZ2 = 0 ;
			}
			
			bSaved = false ;
		}

		private void cmbC1z3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[0].bEnabled)
			{
				ps.caseset[0].bZ3 = (byte) (cmbC1z3.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[0].bZ3 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC1z4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[0].bEnabled)
			{
				ps.caseset[0].bZ4 = (byte) (cmbC1z4.SelectedIndex+1) ;
			}
			else 
			{
				ps.caseset[0].bZ4 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC2z1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[1].bEnabled)
			{
				ps.caseset[1].bZ1 = (byte) (cmbC2z1.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[1].bZ1 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC2z2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[1].bEnabled)
			{
				ps.caseset[1].bZ2 = (byte) (cmbC2z2.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[1].bZ2 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC2z3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[1].bEnabled)
			{
				ps.caseset[1].bZ3 = (byte) (cmbC2z3.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[1].bZ3 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC2z4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[1].bEnabled)
			{
				ps.caseset[1].bZ4 = (byte) (cmbC2z4.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[1].bZ4 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC3z1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[2].bEnabled)
			{
				ps.caseset[2].bZ1 = (byte) (cmbC3z1.SelectedIndex + 1 ) ;
			}
			else 
			{
				ps.caseset[2].bZ1 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC3z2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[2].bEnabled)
			{
				ps.caseset[2].bZ2 = (byte) (cmbC3z2.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[2].bZ2 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC3z3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[2].bEnabled)
			{
				ps.caseset[2].bZ3 = (byte) (cmbC3z3.SelectedIndex + 1);
			}
			else 
			{
				ps.caseset[2].bZ3 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC3z4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[2].bEnabled)
			{
				ps.caseset[2].bZ4 = (byte) (cmbC3z4.SelectedIndex + 1 ) ;
			}
			else 
			{
				ps.caseset[2].bZ4 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC4z1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[3].bEnabled)
			{
				ps.caseset[3].bZ1 = (byte) (cmbC4z1.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[3].bZ1 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC4z2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[3].bEnabled)
			{
				ps.caseset[3].bZ2 = (byte) (cmbC4z2.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[3].bZ2 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC4z3_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[3].bEnabled)
			{
				ps.caseset[3].bZ3 = (byte) (cmbC4z3.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[3].bZ3 = 0 ;
			}
			bSaved = false ;
		}

		private void cmbC4z4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ps.caseset[3].bEnabled)
			{
				ps.caseset[3].bZ4 = (byte) (cmbC4z4.SelectedIndex + 1) ;
			}
			else 
			{
				ps.caseset[3].bZ4 = 0 ;
			}
			bSaved = false ;
		}

		/// <summary>
		/// Returns a copy of pts in which the indices between pairs of set points hold points on
		/// the straight segment joining that pair, in physics coordinates centred at (0,0). It
		/// returns null if anything throws, for example when pts has a different length from
		/// Program.iPointCount.
		/// </summary>
		private PointF[] GetAllPhysicsPoints(PointF[] pts)
		{
			try
			{
				PointF [] ret = new PointF [ Program.iPointCount ] ;
 
				// Set points keep their values; only the gaps in ret are overwritten below.
				pts.CopyTo(ret,0);
      
				PointF p1 = PointF.Empty , p2 = PointF.Empty ;
				// Scan rays start at the physics origin.
				PointF center = new PointF( 0 , 0 );

				int pre = 0;
				int post = 0;
 
				bool bPointsFound = false ;

				for(int i = 0 ; i < Program.iPointCount ; i ++)
				{
					if(!bPointsFound)
					{
						// A point equal to PointF.Empty, which is (0,0), is treated as unset, so a
						// real point exactly at the origin is skipped.
						if(pts[i] != PointF.Empty)
						{
							if(p1== PointF.Empty)
							{
								p1 = pts [ i ];
								pre = i ;
							}
							else
							{
								// Before the first wide gap, two set points are joined only if
								// they are fewer than 180 / dAngleResolution indices apart. At a
								// resolution of 0.5 that means fewer than 360 indices.
								if ( ( i - pre ) < ( ( 180.0F / Program.dAngleResolution) ) )
								{
									p2 = pts [ i ];
									post = i;
									// For each index j strictly between pre and post, a ray at
									// angle j * dAngleResolution - dStartAngle degrees is cast.
									// For example, j = 12, resolution 0.5 and start angle 45 give
									// -39 degrees. The ray and the chord p1-p2 go to
									// GetIntersectPoint, and its result is stored at j.
									for ( int j = pre + 1 ; j < post ; j ++ )
									{
										// Ray length used to build the far end point nub of each
										// scan ray.
										double l = 200000 ;
										double a = ( j * Program.dAngleResolution- Program.dStartAngle );
										PointF  nub = new PointF();
										nub.X = (float)(l * Math.Cos(a * Math.PI / 180) ) ;
										nub.Y = (float)(l * Math.Sin(a * Math.PI / 180) ) ;
										PointF t =  GetIntersectPoint( center , nub , p1 , p2 ) ;
										ret [ j ] = t ;
									}
									p1 = p2;
									pre = post;
								}
								else
								{
									// The first gap that is too wide is left unfilled; its far
									// point becomes the new start, and bPointsFound switches to
									// the second branch.
									p1 = pts [ i ];
									pre = i ;
									bPointsFound = true ;
								}
							}
						}
					 
					}
					else
					{
						// After that first wide gap, every later pair of set points is joined,
						// however far apart they are.
						if ( pts[i] != PointF.Empty )
						{
							p2 = pts [ i ];
							post = i;
							for ( int j = pre + 1 ; j < post ; j ++ )
							{
								double l = 200000 ;
								double a = ( j * Program.dAngleResolution- Program.dStartAngle );
								PointF  nub = new PointF();
								nub.X = (float)(l * Math.Cos(a * Math.PI / 180) ) ;
								nub.Y = (float)(l * Math.Sin(a * Math.PI / 180) ) ;
								PointF t =  GetIntersectPoint( center , nub , p1 , p2 ) ;
								ret [ j ] = t ;
							}
							p1 = p2;
							pre = post;
						}
					}
				}	
				return ret;
			}
			catch(Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Same gap filling as GetAllPhysicsPoints, but on screen points: rays start at (iCenterX,
		/// iCenterY), use length 2000 and follow the display rotation. It returns null on any
		/// exception.
		/// </summary>
		private PointF[] GetAllPoints(PointF[] pts)
		{
			try
			{
				PointF [] ret = new PointF [ Program.iPointCount ] ;
 
				pts.CopyTo(ret,0);
      
				PointF p1 = PointF.Empty , p2 = PointF.Empty ;
				PointF center = new PointF( iCenterX , iCenterY );

				int pre = 0 ;
				int post = 0 ;
 
				bool bPointsFound = false ;

				for(int i = 0 ; i < Program.iPointCount ; i ++)
				{
					if(!bPointsFound)
					{
						if(pts[i] != PointF.Empty)
						{
							if(p1== PointF.Empty)
							{
								p1 = pts [ i ];
								pre = i ;
							}
							else
							{
								if ( ( i - pre ) < ( ( 180.0F / Program.dAngleResolution) ) )
								{
									p2 = pts [ i ];
									post = i;
									for ( int j = pre + 1 ; j < post ; j ++ )
									{
										double l = 2000 ;
										double a = ( j * Program.dAngleResolution- Program.dStartAngle );
										PointF  nub = new PointF();

										// Screen Y grows downward, so at rotation 0 the sine term
										// is subtracted. At 90 and -90 sine and cosine swap roles
										// with opposite signs, and at 180 X is mirrored. Any other
										// iRotateAngle leaves nub at (0,0).
										switch(iRotateAngle)
										{
											case 0: 
												nub.X = (float) ( l * Math.Cos(a * Math.PI / 180) ) + iCenterX ;
												nub.Y = iCenterY - (float)(l * Math.Sin(a * Math.PI / 180) ) ;
												break ;
											case 90:
												nub.X = iCenterX + (float)(l * Math.Sin(a * Math.PI / 180) ) ;
												nub.Y = iCenterY + (float)(l * Math.Cos(a * Math.PI / 180) ) ;
												break ;
											case -90:
												nub.X = iCenterX -   (float)(l * Math.Sin(a * Math.PI / 180) ) ;
												nub.Y = iCenterY -  (float)(l * Math.Cos(a * Math.PI / 180) )  ;
												break ;
											case 180:
												nub.X = -(float) ( l * Math.Cos(a * Math.PI / 180) ) + iCenterX ;
												nub.Y =  iCenterY + (float)(l * Math.Sin(a * Math.PI / 180) ) ;
												break ;
										}
							
										PointF t =  GetIntersectPoint( center , nub , p1 , p2 ) ;
										ret [ j ] = t ;
									}
									p1 = p2;
									pre = post;
								}
								else
								{
									p1 = pts [ i ];
									pre = i ;
									bPointsFound = true ;
								}
							}
						}
					 
					}
					else
					{
						if ( pts[i] != PointF.Empty )
						{
							p2 = pts [ i ];
							post = i;
							for ( int j = pre + 1 ; j < post ; j ++ )
							{
								double l = 2000 ;
								double a = ( j * Program.dAngleResolution- Program.dStartAngle );
								PointF  nub = new PointF();

								switch(iRotateAngle)
								{
									case 0: 
										nub.X = (float) ( l * Math.Cos(a * Math.PI / 180) ) + iCenterX ;
										nub.Y = iCenterY - (float)(l * Math.Sin(a * Math.PI / 180) ) ;
										break ;
									case 90:
										nub.X = iCenterX + (float)(l * Math.Sin(a * Math.PI / 180) ) ;
										nub.Y = iCenterY + (float)(l * Math.Cos(a * Math.PI / 180) ) ;
										break ;
									case -90:
										nub.X = iCenterX -   (float)(l * Math.Sin(a * Math.PI / 180) ) ;
										nub.Y = iCenterY -  (float)(l * Math.Cos(a * Math.PI / 180) )  ;
										break ;
									case 180:
										nub.X = -(float) ( l * Math.Cos(a * Math.PI / 180) ) + iCenterX ;
										nub.Y =  iCenterY + (float)(l * Math.Sin(a * Math.PI / 180) ) ;
										break ;
								}

								PointF t =  GetIntersectPoint( center , nub , p1 , p2 ) ;
								ret [ j ] = t ;
							}
							p1 = p2;
							pre = post;
						}
					}
				}	
				return ret;
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Mode 2 shows the filled points, so the three filled screen arrays are rebuilt from the
		/// current screen fields before repainting. The three buttons act as a single choice.
		/// </summary>
		private void tsbAllPoints_Click(object sender, System.EventArgs e)
		{
			iShowAllPoints = 2 ;
		 
			pProtectAll =  GetAllPoints ( pProtectField ) ;
			pAlarmAll = GetAllPoints ( pAlarmField ) ;
			pProtectZone3All = GetAllPoints ( pProtectZone3 );

			tsbAllPoints.Checked = true ;
			tsbUserDefined.Checked = false ;
			tsbNoPoint.Checked = false ;
			picMain.Invalidate();
		}

		/// <summary>
		/// Mode 0; only the flag and button states change. The filled arrays are left as they are.
		/// </summary>
		private void tsbNoPoint_Click(object sender, System.EventArgs e)
		{
			iShowAllPoints = 0 ;
			tsbAllPoints.Checked = false ;
			tsbUserDefined.Checked = false ;
			tsbNoPoint.Checked = true ;
			picMain.Invalidate();
		}

		/// <summary>
		/// Mode 1 shows only the user-set points; the filled arrays are not recomputed.
		/// </summary>
		private void tsbUserDefined_Click(object sender, System.EventArgs e)
		{
			iShowAllPoints = 1 ;
			tsbAllPoints.Checked = false ;
			tsbUserDefined.Checked = true ;
			tsbNoPoint.Checked = false ;
			picMain.Invalidate() ;
		}

		/// <summary>
		/// Hit-tests a screen point against the selected points using an inclusive 7x7 box, ±3
		/// pixels. For example, a selected point at (100,50) matches X 97..103 and Y 47..53. The
		/// first match wins and its position and id are stored in pCurrentSelectPoint and
		/// iCurrentSelectPointId.
		/// </summary>
		private bool IsInSelectedPoints( Point p )
		{
			try
			{
				bool ret = false;

				if ( alSelected.Count > 0 )
				{
					int a;
					for( a = 0 ; a < alSelected.Count ; a ++ )
					{
						Selectedpoint i = ( Selectedpoint ) alSelected [ a ];
						if ( p.X <= ( i.p.X + 3 ) && p.X >= ( i.p.X - 3 ) && p.Y >= (i.p.Y - 3 ) && p.Y <= (i.p.Y + 3 ) )
						{
							ret = true;
							pCurrentSelectPoint = i.p;
							iCurrentSelectPointId = i.id;
							break;
						}
					}
				}

				return ret;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Hit-tests a screen point against the selected handrails only; the loop is skipped when
		/// SelectedHandRailsCount is 0 or less. It returns false on any exception.
		/// </summary>
		private bool IsInSelectedHandRails( Point p )
		{
			try
			{
				bool ret = false;
				if ( SelectedHandRailsCount > 0 )
				{
					int a;
					double w;
					PointF pt ;
					for ( a = 0 ; a < ps.HandRails.Count ; a ++ )
					{
						if ( ps.HandRails [ a ].Selected )
						{
							// The box side w is HandRails[0].Width times 100 divided by dScale, so
							// every rail is tested with the same size. The rail position is
							// converted to screen space and the bounds are strict.
							w= ( ps.HandRails [ 0 ].Width * 100 ) / dScale ;
							pt = new PointF ( ( float ) ( ps.HandRails [ a ].X ) , ( float ) ( ps.HandRails[ a ].Y ) ) ;
							pt = PhysicsToScreen ( pt ) ;
							if ( p.X > pt.X - w/2 && p.X < pt.X + w/2 && p.Y > pt.Y - w/2 && p.Y < w/2 + pt.Y )
							{
								ret = true ;
								break ;
							}
						}
					}
				}
				return ret;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Copies the selection and converts each stored screen position to physics coordinates, so
		/// paste can measure distances from the physics origin.
		/// </summary>
		private void tsbCopy_Click(object sender, System.EventArgs e)
		{
			alCopied = (ArrayList) alSelected.Clone() ;
			for ( int a = 0 ; a < alCopied.Count ; a ++ )
			{
				Selectedpoint p ;
				p = ( Selectedpoint ) alCopied [ a ];
				p.p = ScreenToPhysics ( p.p ) ;
				alCopied [ a ] = p ;
			}

			InitTools();
		}

		/// <summary>
		/// Writes each copied point back at its own scan index id into the selected zone: 0 is
		/// pProtectField, 1 is pAlarmField, and anything else is pProtectZone3.
		/// </summary>
		private void tsbPaste_Click(object sender, System.EventArgs e)
		{
			if ( iFieldSelected == 0 )
			{
				Selectedpoint p;
				double r ;
				PointF pNew = new PointF();

				for ( int i = 0 ; i < alCopied.Count ; i ++ )
				{
					p = ( Selectedpoint ) alCopied [ i ];

					// r is the distance from the physics origin, checked against the zone's limit.
					r = Math.Sqrt ( p.p.X * p.p.X + p.p.Y * p.p.Y );

					// A point beyond the limit is moved to the limit along the ray of its own
					// index, not along its own direction. With a limit of 4000, a point at
					// (3000,4000) has r = 5000 and is placed 4000 out along angle id *
					// dAngleResolution - dStartAngle.
					if ( r > Program.dLaserZone1Distance )
					{
						r = Program.dLaserZone1Distance;
						pNew.X = ( float ) ( r * Math.Cos( ( p.id * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180 ) );
						pNew.Y = ( float ) ( r * Math.Sin( ( p.id * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180 ) );
						pProtectField [ p.id ] = PhysicsToScreen ( pNew );
					}
					else
					{
						pProtectField [ p.id ] = PhysicsToScreen (p.p );	
					}
				}
			}
			else if ( iFieldSelected == 1 )
			{
				Selectedpoint p;
				double r ;
				PointF pNew = new PointF();
			
				for ( int i = 0 ; i < alCopied.Count ; i ++ )
				{
					p = ( Selectedpoint ) alCopied [ i ];


					r = Math.Sqrt ( p.p.X * p.p.X + p.p.Y * p.p.Y );

					if ( r > Program.dLaserZone2Distance )
					{
						r = Program.dLaserZone2Distance;
						pNew.X = ( float ) ( r * Math.Cos( ( p.id * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180 ) );
						pNew.Y = ( float ) ( r * Math.Sin( ( p.id * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180 ) );
						pAlarmField [ p.id ] = PhysicsToScreen ( pNew );
					}
					else
					{
						pAlarmField [ p.id ] = PhysicsToScreen (p.p );	
					}
				}
			}
			else
			{
				Selectedpoint p;
				double r ;
				PointF pNew = new PointF();

				for ( int i = 0 ; i < alCopied.Count ; i ++ )
				{
					p = ( Selectedpoint ) alCopied [ i ];
				
					r = Math.Sqrt ( p.p.X * p.p.X + p.p.Y * p.p.Y );

					if ( r > Program.dLaserZone3Distance )
					{
						r = Program.dLaserZone3Distance;
						pNew.X = ( float ) ( r * Math.Cos( ( p.id * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180 ) );
						pNew.Y = ( float ) ( r * Math.Sin( ( p.id * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180 ) );
						pProtectZone3 [ p.id ] = PhysicsToScreen ( pNew );
					}
					else
					{
						pProtectZone3 [ p.id ] = PhysicsToScreen ( p.p );	
					}
				}
			}

			// These run once after all copied points are written, and they run even when alCopied
			// is empty.
			bPointsEdited = true ;
			SerializeNow();
			saveRedoOrUndoStep();
			bSaved = false ;

			
		}
	}
}
