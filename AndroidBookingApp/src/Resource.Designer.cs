#pragma warning disable 1591

namespace AndroidBookingApp
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
		}
		
		public class Attribute
		{
			
			// aapt resource value: 0x7f010001
			public const int cameraBearing = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int cameraTargetLat = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int cameraTargetLng = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int cameraTilt = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int cameraZoom = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int uiCompass = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int uiRotateGestures = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int uiScrollGestures = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int uiTiltGestures = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int uiZoomControls = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int uiZoomGestures = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int useViewLifecycle = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int zOrderOnTop = 2130771981;
			
			// aapt resource value: 0x7f010000
			public const int mapType = 2130771968;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Color
		{
			
			// aapt resource value: 0x7f040009
			public const int common_action_bar_splitter = 2130968585;
			
			// aapt resource value: 0x7f040000
			public const int common_signin_btn_dark_text_default = 2130968576;
			
			// aapt resource value: 0x7f040002
			public const int common_signin_btn_dark_text_disabled = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int common_signin_btn_dark_text_focused = 2130968579;
			
			// aapt resource value: 0x7f040001
			public const int common_signin_btn_dark_text_pressed = 2130968577;
			
			// aapt resource value: 0x7f040008
			public const int common_signin_btn_default_background = 2130968584;
			
			// aapt resource value: 0x7f040004
			public const int common_signin_btn_light_text_default = 2130968580;
			
			// aapt resource value: 0x7f040006
			public const int common_signin_btn_light_text_disabled = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int common_signin_btn_light_text_focused = 2130968583;
			
			// aapt resource value: 0x7f040005
			public const int common_signin_btn_light_text_pressed = 2130968581;
			
			// aapt resource value: 0x7f04000a
			public const int common_signin_btn_text_dark = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int common_signin_btn_text_light = 2130968587;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int address = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int address_a = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int address_s = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int arrive = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int arrive_a = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int arrive_s = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int background = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int book = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int booking_error = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int booking_ok = 2130837513;
			
			// aapt resource value: 0x7f020074
			public const int box_black_y = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int box_gray_border = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int box_white_y = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int btn_gradient_blue = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int btn_gradient_green = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int btnInfoCabX = 2130837625;
			
			// aapt resource value: 0x7f02000a
			public const int bullet = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int bullet_active = 2130837515;
			
			// aapt resource value: 0x7f02007a
			public const int bullet_offer_active = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int bullet_offer_normal = 2130837627;
			
			// aapt resource value: 0x7f02000c
			public const int button = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int button_a = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int button_call = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int button_call_a = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int button_call_s = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int button_core_text = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int button_main = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int button_main_a = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int button_main_s = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int button_map_center = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int button_map_center_down = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int button_map_center_up = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int button_map_edit = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int button_map_edit_down = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int button_map_edit_up = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int button_map_ok = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int button_map_ok_down = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int button_map_ok_up = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int button_red = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int button_red_a = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int button_red_s = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int button_s = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int button_small = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int button_small_a = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int button_small_s = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int cab_exchange_logo = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int cab_exchange_powered_by = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int call_taxi_company = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int cancel = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int checkbox = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int checkbox_a = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int checkbox_s = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int client_position = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int common_signin_btn_icon_dark = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int common_signin_btn_icon_disabled_dark = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int common_signin_btn_icon_disabled_focus_dark = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int common_signin_btn_icon_disabled_focus_light = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int common_signin_btn_icon_disabled_light = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int common_signin_btn_icon_focus_dark = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int common_signin_btn_icon_focus_light = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int common_signin_btn_icon_light = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int common_signin_btn_icon_normal_dark = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int common_signin_btn_icon_normal_light = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int common_signin_btn_icon_pressed_dark = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int common_signin_btn_icon_pressed_light = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int common_signin_btn_text_dark = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int common_signin_btn_text_disabled_dark = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int common_signin_btn_text_disabled_focus_dark = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int common_signin_btn_text_disabled_focus_light = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int common_signin_btn_text_disabled_light = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int common_signin_btn_text_focus_dark = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int common_signin_btn_text_focus_light = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int common_signin_btn_text_light = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int common_signin_btn_text_normal_dark = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int common_signin_btn_text_normal_light = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int common_signin_btn_text_pressed_dark = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int common_signin_btn_text_pressed_light = 2130837572;
			
			// aapt resource value: 0x7f02007c
			public const int coupon_placeholder = 2130837628;
			
			// aapt resource value: 0x7f020045
			public const int crosshair = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int current_bookings = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int cursor = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int cylinder_large = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int cylinder_thin = 2130837577;
			
			// aapt resource value: 0x7f02007d
			public const int Default = 2130837629;
			
			// aapt resource value: 0x7f02004a
			public const int destination = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int email = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int expander = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int Icon = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int info = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int list = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int list_a = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int list_rounded = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int list_s = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int list_tall = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int list_tall_a = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int Loading = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int location = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int location_a = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int location_active = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int location_s = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int logo = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int make_booking = 2130837595;
			
			// aapt resource value: 0x7f02007e
			public const int map_marker_destination = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int map_marker_pickup = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int map_marker_taxi = 2130837632;
			
			// aapt resource value: 0x7f02005c
			public const int mask = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int name = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int notes = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int notes_a = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int notes_active = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int notes_s = 2130837601;
			
			// aapt resource value: 0x7f020081
			public const int Notification_Icon = 2130837633;
			
			// aapt resource value: 0x7f020062
			public const int offers = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int offers2 = 2130837603;
			
			// aapt resource value: 0x7f020082
			public const int OrangeButton = 2130837634;
			
			// aapt resource value: 0x7f020064
			public const int person_details = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int phone = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int pickup = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int postcode = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int postcode_a = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int postcode_active = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int postcode_s = 2130837610;
			
			// aapt resource value: 0x7f020083
			public const int progress_allocated = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int progress_allocating = 2130837636;
			
			// aapt resource value: 0x7f02006b
			public const int progress_cancel = 2130837611;
			
			// aapt resource value: 0x7f020085
			public const int progress_cancelled = 2130837637;
			
			// aapt resource value: 0x7f02006c
			public const int progress_complete = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int progress_completed = 2130837613;
			
			// aapt resource value: 0x7f020086
			public const int progress_requesting = 2130837638;
			
			// aapt resource value: 0x7f02006e
			public const int progress_step1 = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int progress_step2 = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int progress_step3 = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int taxi = 2130837617;
			
			// aapt resource value: 0x7f020087
			public const int text_background = 2130837639;
			
			// aapt resource value: 0x7f020072
			public const int tick = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int track = 2130837619;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f0500a2
			public const int LayoutRegistration = 2131034274;
			
			// aapt resource value: 0x7f050031
			public const int LinearLayout02 = 2131034161;
			
			// aapt resource value: 0x7f050072
			public const int TaxiCompanyLogoView = 2131034226;
			
			// aapt resource value: 0x7f05009b
			public const int activityIndicator = 2131034267;
			
			// aapt resource value: 0x7f0500a3
			public const int additional_info_freq = 2131034275;
			
			// aapt resource value: 0x7f0500a4
			public const int additional_info_passengers_txt = 2131034276;
			
			// aapt resource value: 0x7f0500a5
			public const int additional_info_req = 2131034277;
			
			// aapt resource value: 0x7f0500a6
			public const int additional_info_req_chk = 2131034278;
			
			// aapt resource value: 0x7f0500a7
			public const int additional_info_req_panel = 2131034279;
			
			// aapt resource value: 0x7f0500a8
			public const int additional_info_req_txt = 2131034280;
			
			// aapt resource value: 0x7f0500a9
			public const int additional_info_vehicle_type = 2131034281;
			
			// aapt resource value: 0x7f0500aa
			public const int additional_info_vehicle_type_txt = 2131034282;
			
			// aapt resource value: 0x7f0500ab
			public const int additional_info_zero = 2131034283;
			
			// aapt resource value: 0x7f050029
			public const int addressEdit = 2131034153;
			
			// aapt resource value: 0x7f05001e
			public const int addressSubTitle = 2131034142;
			
			// aapt resource value: 0x7f05001d
			public const int addressTitle = 2131034141;
			
			// aapt resource value: 0x7f0500ac
			public const int age_check = 2131034284;
			
			// aapt resource value: 0x7f0500ad
			public const int bookingListClarificationText = 2131034285;
			
			// aapt resource value: 0x7f0500ae
			public const int bookingsListCancelButton = 2131034286;
			
			// aapt resource value: 0x7f0500af
			public const int bookingsListDateValue = 2131034287;
			
			// aapt resource value: 0x7f0500b0
			public const int bookingsListFromValue = 2131034288;
			
			// aapt resource value: 0x7f0500b1
			public const int bookingsListProgressImage = 2131034289;
			
			// aapt resource value: 0x7f0500b2
			public const int bookingsListReferenceValue = 2131034290;
			
			// aapt resource value: 0x7f0500b3
			public const int bookingsListStatus = 2131034291;
			
			// aapt resource value: 0x7f0500b4
			public const int bookingsListTimeValue = 2131034292;
			
			// aapt resource value: 0x7f0500b5
			public const int bookingsListTowardsValue = 2131034293;
			
			// aapt resource value: 0x7f0500b6
			public const int bookingsListTrackButton = 2131034294;
			
			// aapt resource value: 0x7f0500b7
			public const int btnAbout = 2131034295;
			
			// aapt resource value: 0x7f0500b8
			public const int btnAccount = 2131034296;
			
			// aapt resource value: 0x7f050023
			public const int btnAddress = 2131034147;
			
			// aapt resource value: 0x7f050021
			public const int btnAsDirected = 2131034145;
			
			// aapt resource value: 0x7f05003f
			public const int btnBook = 2131034175;
			
			// aapt resource value: 0x7f050014
			public const int btnBookingCancel = 2131034132;
			
			// aapt resource value: 0x7f050016
			public const int btnBookingOffers = 2131034134;
			
			// aapt resource value: 0x7f050015
			public const int btnBookingTrack = 2131034133;
			
			// aapt resource value: 0x7f0500b9
			public const int btnCabMedia = 2131034297;
			
			// aapt resource value: 0x7f0500ba
			public const int btnCabMediaOffers = 2131034298;
			
			// aapt resource value: 0x7f050076
			public const int btnCallTaxiCompany = 2131034230;
			
			// aapt resource value: 0x7f0500bb
			public const int btnCancel = 2131034299;
			
			// aapt resource value: 0x7f0500bc
			public const int btnCard = 2131034300;
			
			// aapt resource value: 0x7f0500bd
			public const int btnCash = 2131034301;
			
			// aapt resource value: 0x7f05006c
			public const int btnChooseLocation = 2131034220;
			
			// aapt resource value: 0x7f05001a
			public const int btnConfig = 2131034138;
			
			// aapt resource value: 0x7f0500be
			public const int btnConfirm = 2131034302;
			
			// aapt resource value: 0x7f0500bf
			public const int btnCreateAccount = 2131034303;
			
			// aapt resource value: 0x7f050074
			public const int btnCurrentBookings = 2131034228;
			
			// aapt resource value: 0x7f05003d
			public const int btnDestination = 2131034173;
			
			// aapt resource value: 0x7f050054
			public const int btnGetCoupon = 2131034196;
			
			// aapt resource value: 0x7f05006f
			public const int btnInfo = 2131034223;
			
			// aapt resource value: 0x7f050024
			public const int btnLocation = 2131034148;
			
			// aapt resource value: 0x7f050073
			public const int btnMakeBooking = 2131034227;
			
			// aapt resource value: 0x7f0500c0
			public const int btnNo = 2131034304;
			
			// aapt resource value: 0x7f05003e
			public const int btnNotes = 2131034174;
			
			// aapt resource value: 0x7f050071
			public const int btnOffers = 2131034225;
			
			// aapt resource value: 0x7f050086
			public const int btnPayAccount = 2131034246;
			
			// aapt resource value: 0x7f050085
			public const int btnPayCard = 2131034245;
			
			// aapt resource value: 0x7f050087
			public const int btnPayCash = 2131034247;
			
			// aapt resource value: 0x7f050075
			public const int btnPersonalDetails = 2131034229;
			
			// aapt resource value: 0x7f0500c1
			public const int btnPhone = 2131034305;
			
			// aapt resource value: 0x7f05003c
			public const int btnPickup = 2131034172;
			
			// aapt resource value: 0x7f050022
			public const int btnPostcode = 2131034146;
			
			// aapt resource value: 0x7f050005
			public const int btnRefresh = 2131034117;
			
			// aapt resource value: 0x7f05008d
			public const int btnRegister = 2131034253;
			
			// aapt resource value: 0x7f0500c2
			public const int btnRetry = 2131034306;
			
			// aapt resource value: 0x7f0500c3
			public const int btnSearch = 2131034307;
			
			// aapt resource value: 0x7f050096
			public const int btnSubmit = 2131034262;
			
			// aapt resource value: 0x7f050039
			public const int btnUpgrade = 2131034169;
			
			// aapt resource value: 0x7f0500c4
			public const int btnViewCurrentBooking = 2131034308;
			
			// aapt resource value: 0x7f0500c5
			public const int btnYes = 2131034309;
			
			// aapt resource value: 0x7f0500c6
			public const int btn_address = 2131034310;
			
			// aapt resource value: 0x7f0500c7
			public const int btn_as_directed = 2131034311;
			
			// aapt resource value: 0x7f0500c8
			public const int btn_current_location = 2131034312;
			
			// aapt resource value: 0x7f0500c9
			public const int btn_postcode = 2131034313;
			
			// aapt resource value: 0x7f0500ca
			public const int buttonAdditional = 2131034314;
			
			// aapt resource value: 0x7f0500cb
			public const int buttonAddress = 2131034315;
			
			// aapt resource value: 0x7f0500cc
			public const int buttonDestination = 2131034316;
			
			// aapt resource value: 0x7f0500cd
			public const int buttonNext = 2131034317;
			
			// aapt resource value: 0x7f050063
			public const int buttonNo = 2131034211;
			
			// aapt resource value: 0x7f050062
			public const int buttonYes = 2131034210;
			
			// aapt resource value: 0x7f050067
			public const int button_map_center = 2131034215;
			
			// aapt resource value: 0x7f050069
			public const int button_map_edit = 2131034217;
			
			// aapt resource value: 0x7f050068
			public const int button_map_ok = 2131034216;
			
			// aapt resource value: 0x7f0500ce
			public const int cab_exchange_estimates_layout = 2131034318;
			
			// aapt resource value: 0x7f0500cf
			public const int cabmediaCategoryCount = 2131034319;
			
			// aapt resource value: 0x7f0500d0
			public const int cabmediaCategoryName = 2131034320;
			
			// aapt resource value: 0x7f0500d1
			public const int cabmediaCouponTitle = 2131034321;
			
			// aapt resource value: 0x7f0500d2
			public const int cabmedia_categories = 2131034322;
			
			// aapt resource value: 0x7f0500d3
			public const int cabmedia_coupon_image = 2131034323;
			
			// aapt resource value: 0x7f0500d4
			public const int cabmedia_coupons = 2131034324;
			
			// aapt resource value: 0x7f05009d
			public const int cancelButton = 2131034269;
			
			// aapt resource value: 0x7f0500d5
			public const int card_pay_web = 2131034325;
			
			// aapt resource value: 0x7f0500d6
			public const int categories_container = 2131034326;
			
			// aapt resource value: 0x7f050048
			public const int chkBookingRequirementStatus = 2131034184;
			
			// aapt resource value: 0x7f0500d7
			public const int coupon_code = 2131034327;
			
			// aapt resource value: 0x7f0500d8
			public const int coupon_help = 2131034328;
			
			// aapt resource value: 0x7f0500d9
			public const int coupon_title = 2131034329;
			
			// aapt resource value: 0x7f0500da
			public const int coupons_container = 2131034330;
			
			// aapt resource value: 0x7f05003a
			public const int dateTime = 2131034170;
			
			// aapt resource value: 0x7f0500db
			public const int description = 2131034331;
			
			// aapt resource value: 0x7f0500dc
			public const int estimated_fare_response = 2131034332;
			
			// aapt resource value: 0x7f0500dd
			public const int estimates_layout = 2131034333;
			
			// aapt resource value: 0x7f050027
			public const int favouritesListView = 2131034151;
			
			// aapt resource value: 0x7f050025
			public const int favouritesView = 2131034149;
			
			// aapt resource value: 0x7f0500de
			public const int favourites_list = 2131034334;
			
			// aapt resource value: 0x7f0500df
			public const int favourites_section = 2131034335;
			
			// aapt resource value: 0x7f05009f
			public const int frag = 2131034271;
			
			// aapt resource value: 0x7f0500e0
			public const int from_response = 2131034336;
			
			// aapt resource value: 0x7f050028
			public const int houseNoEdit = 2131034152;
			
			// aapt resource value: 0x7f050004
			public const int hybrid = 2131034116;
			
			// aapt resource value: 0x7f050051
			public const int imageView1 = 2131034193;
			
			// aapt resource value: 0x7f050007
			public const int imgBookingProgress = 2131034119;
			
			// aapt resource value: 0x7f050041
			public const int imgCabExchange = 2131034177;
			
			// aapt resource value: 0x7f050057
			public const int imgCouponImage = 2131034199;
			
			// aapt resource value: 0x7f050020
			public const int imgExpander = 2131034144;
			
			// aapt resource value: 0x7f050042
			public const int imgStatus = 2131034178;
			
			// aapt resource value: 0x7f050066
			public const int img_map_center = 2131034214;
			
			// aapt resource value: 0x7f050013
			public const int layoutBookingOptions = 2131034131;
			
			// aapt resource value: 0x7f050084
			public const int layoutCabExchange = 2131034244;
			
			// aapt resource value: 0x7f0500e1
			public const int layoutCalendar = 2131034337;
			
			// aapt resource value: 0x7f05005d
			public const int layoutCategories = 2131034205;
			
			// aapt resource value: 0x7f050053
			public const int layoutCoupon = 2131034195;
			
			// aapt resource value: 0x7f05005b
			public const int layoutCoupons = 2131034203;
			
			// aapt resource value: 0x7f05001f
			public const int layoutExpander = 2131034143;
			
			// aapt resource value: 0x7f0500e2
			public const int layoutGalleryContainer = 2131034338;
			
			// aapt resource value: 0x7f0500e3
			public const int layoutGetCoupon = 2131034339;
			
			// aapt resource value: 0x7f050055
			public const int layoutOffers = 2131034197;
			
			// aapt resource value: 0x7f05001c
			public const int layoutOptions = 2131034140;
			
			// aapt resource value: 0x7f05001b
			public const int layoutOptionsContainer = 2131034139;
			
			// aapt resource value: 0x7f050056
			public const int layoutPagination = 2131034198;
			
			// aapt resource value: 0x7f050091
			public const int layoutSMSCode = 2131034257;
			
			// aapt resource value: 0x7f050040
			public const int layoutStatus = 2131034176;
			
			// aapt resource value: 0x7f0500e4
			public const int lblAvailableCities = 2131034340;
			
			// aapt resource value: 0x7f050018
			public const int lblFurtherRequirments = 2131034136;
			
			// aapt resource value: 0x7f05008e
			public const int lblInfo = 2131034254;
			
			// aapt resource value: 0x7f05006d
			public const int lblLocationMain = 2131034221;
			
			// aapt resource value: 0x7f05006e
			public const int lblLocationSecondary = 2131034222;
			
			// aapt resource value: 0x7f0500e5
			public const int lblPrivacyPolicy = 2131034341;
			
			// aapt resource value: 0x7f050089
			public const int lblRegistrationTitle = 2131034249;
			
			// aapt resource value: 0x7f050090
			public const int lblTitle = 2131034256;
			
			// aapt resource value: 0x7f0500e6
			public const int lblVehicleColor = 2131034342;
			
			// aapt resource value: 0x7f0500e7
			public const int lblVehicleEta = 2131034343;
			
			// aapt resource value: 0x7f0500e8
			public const int lblVehicleMake = 2131034344;
			
			// aapt resource value: 0x7f0500e9
			public const int lblVehicleReg = 2131034345;
			
			// aapt resource value: 0x7f0500ea
			public const int line1 = 2131034346;
			
			// aapt resource value: 0x7f0500eb
			public const int line2 = 2131034347;
			
			// aapt resource value: 0x7f05000b
			public const int linearLayout1 = 2131034123;
			
			// aapt resource value: 0x7f05000e
			public const int linearLayout2 = 2131034126;
			
			// aapt resource value: 0x7f050008
			public const int linearLayout3 = 2131034120;
			
			// aapt resource value: 0x7f050070
			public const int linearLayout5 = 2131034224;
			
			// aapt resource value: 0x7f050097
			public const int linearLayoutAccountCode = 2131034263;
			
			// aapt resource value: 0x7f050099
			public const int linearLayoutAccountPassword = 2131034265;
			
			// aapt resource value: 0x7f050006
			public const int listActiveBookings = 2131034118;
			
			// aapt resource value: 0x7f05005e
			public const int listCabMediaCategories = 2131034206;
			
			// aapt resource value: 0x7f05005c
			public const int listCabMediaCoupons = 2131034204;
			
			// aapt resource value: 0x7f050046
			public const int listView1 = 2131034182;
			
			// aapt resource value: 0x7f0500ec
			public const int listview = 2131034348;
			
			// aapt resource value: 0x7f050049
			public const int llStatistics = 2131034185;
			
			// aapt resource value: 0x7f0500ed
			public const int location_edit_btn_button_select = 2131034349;
			
			// aapt resource value: 0x7f0500ee
			public const int location_edit_text_house_number = 2131034350;
			
			// aapt resource value: 0x7f0500ef
			public const int location_edit_text_postcode = 2131034351;
			
			// aapt resource value: 0x7f0500f0
			public const int location_v2_address = 2131034352;
			
			// aapt resource value: 0x7f0500f1
			public const int location_v2_center = 2131034353;
			
			// aapt resource value: 0x7f0500f2
			public const int location_v2_map = 2131034354;
			
			// aapt resource value: 0x7f0500f3
			public const int location_v2_refine = 2131034355;
			
			// aapt resource value: 0x7f0500f4
			public const int location_v2_select = 2131034356;
			
			// aapt resource value: 0x7f050077
			public const int lstMultiCompanies = 2131034231;
			
			// aapt resource value: 0x7f050036
			public const int main = 2131034166;
			
			// aapt resource value: 0x7f0500f5
			public const int mapContainer = 2131034357;
			
			// aapt resource value: 0x7f050064
			public const int mapsContainer = 2131034212;
			
			// aapt resource value: 0x7f0500f6
			public const int multi_company_list = 2131034358;
			
			// aapt resource value: 0x7f050000
			public const int none = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int normal = 2131034113;
			
			// aapt resource value: 0x7f0500f7
			public const int notification_text = 2131034359;
			
			// aapt resource value: 0x7f0500f8
			public const int notification_title = 2131034360;
			
			// aapt resource value: 0x7f0500f9
			public const int passenger_picker_container = 2131034361;
			
			// aapt resource value: 0x7f0500fa
			public const int passengers_response = 2131034362;
			
			// aapt resource value: 0x7f050088
			public const int postcodeEdit = 2131034248;
			
			// aapt resource value: 0x7f0500fb
			public const int progress = 2131034363;
			
			// aapt resource value: 0x7f05009c
			public const int progressMessage = 2131034268;
			
			// aapt resource value: 0x7f050030
			public const int radioButtonAV = 2131034160;
			
			// aapt resource value: 0x7f05002d
			public const int radioButtonCL = 2131034157;
			
			// aapt resource value: 0x7f05002f
			public const int radioButtonDG = 2131034159;
			
			// aapt resource value: 0x7f05002c
			public const int radioButtonKR = 2131034156;
			
			// aapt resource value: 0x7f05002e
			public const int radioButtonTV = 2131034158;
			
			// aapt resource value: 0x7f05002b
			public const int radioGroupAddressDirection = 2131034155;
			
			// aapt resource value: 0x7f0500fc
			public const int reference_response = 2131034364;
			
			// aapt resource value: 0x7f0500fd
			public const int reference_rival = 2131034365;
			
			// aapt resource value: 0x7f0500fe
			public const int reference_rival_tick = 2131034366;
			
			// aapt resource value: 0x7f0500ff
			public const int reference_tick = 2131034367;
			
			// aapt resource value: 0x7f050100
			public const int refreshButton = 2131034368;
			
			// aapt resource value: 0x7f050078
			public const int relativeLayout1 = 2131034232;
			
			// aapt resource value: 0x7f050101
			public const int requirements_response = 2131034369;
			
			// aapt resource value: 0x7f05009e
			public const int retryButton = 2131034270;
			
			// aapt resource value: 0x7f050017
			public const int root = 2131034135;
			
			// aapt resource value: 0x7f05007b
			public const int rootFare = 2131034235;
			
			// aapt resource value: 0x7f0500a1
			public const int rootPassengers = 2131034273;
			
			// aapt resource value: 0x7f0500a0
			public const int rootVehicles = 2131034272;
			
			// aapt resource value: 0x7f050002
			public const int satellite = 2131034114;
			
			// aapt resource value: 0x7f050102
			public const int save_booking_response = 2131034370;
			
			// aapt resource value: 0x7f050103
			public const int scrollView = 2131034371;
			
			// aapt resource value: 0x7f05003b
			public const int scroller = 2131034171;
			
			// aapt resource value: 0x7f05002a
			public const int searchButton = 2131034154;
			
			// aapt resource value: 0x7f050104
			public const int show_cab = 2131034372;
			
			// aapt resource value: 0x7f050105
			public const int status_message_response = 2131034373;
			
			// aapt resource value: 0x7f050106
			public const int status_title_response = 2131034374;
			
			// aapt resource value: 0x7f050032
			public const int street1Edit = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int street2Edit = 2131034163;
			
			// aapt resource value: 0x7f050003
			public const int terrain = 2131034115;
			
			// aapt resource value: 0x7f05000f
			public const int textView1 = 2131034127;
			
			// aapt resource value: 0x7f050026
			public const int textView2 = 2131034150;
			
			// aapt resource value: 0x7f050107
			public const int title = 2131034375;
			
			// aapt resource value: 0x7f050108
			public const int to_response = 2131034376;
			
			// aapt resource value: 0x7f050109
			public const int txtAccountCodeInputField = 2131034377;
			
			// aapt resource value: 0x7f05010a
			public const int txtAccountPasswordInputField = 2131034378;
			
			// aapt resource value: 0x7f050034
			public const int txtAddress = 2131034164;
			
			// aapt resource value: 0x7f05010b
			public const int txtAddressPattern = 2131034379;
			
			// aapt resource value: 0x7f05006b
			public const int txtAutoLocation = 2131034219;
			
			// aapt resource value: 0x7f050038
			public const int txtBody = 2131034168;
			
			// aapt resource value: 0x7f05000c
			public const int txtBookingDate = 2131034124;
			
			// aapt resource value: 0x7f050011
			public const int txtBookingDestination = 2131034129;
			
			// aapt resource value: 0x7f050010
			public const int txtBookingPickup = 2131034128;
			
			// aapt resource value: 0x7f050012
			public const int txtBookingRef = 2131034130;
			
			// aapt resource value: 0x7f050047
			public const int txtBookingRequirementName = 2131034183;
			
			// aapt resource value: 0x7f050009
			public const int txtBookingStatus = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int txtBookingStatusEnd = 2131034122;
			
			// aapt resource value: 0x7f05000d
			public const int txtBookingTime = 2131034125;
			
			// aapt resource value: 0x7f050045
			public const int txtCabExchange = 2131034181;
			
			// aapt resource value: 0x7f050052
			public const int txtCabExchangeInfo = 2131034194;
			
			// aapt resource value: 0x7f050059
			public const int txtCabMediaCouponCode = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public const int txtCabMediaCouponHelp = 2131034202;
			
			// aapt resource value: 0x7f050058
			public const int txtCabMediaCouponTitle = 2131034200;
			
			// aapt resource value: 0x7f05005f
			public const int txtCabMediaPlaylistCategory = 2131034207;
			
			// aapt resource value: 0x7f050061
			public const int txtCabMediaPlaylistCoupon = 2131034209;
			
			// aapt resource value: 0x7f050060
			public const int txtCabMediaPlaylistOffers = 2131034208;
			
			// aapt resource value: 0x7f05004b
			public const int txtColour = 2131034187;
			
			// aapt resource value: 0x7f05004a
			public const int txtColourLabel = 2131034186;
			
			// aapt resource value: 0x7f050080
			public const int txtDestination = 2131034240;
			
			// aapt resource value: 0x7f050050
			public const int txtETA = 2131034192;
			
			// aapt resource value: 0x7f05010c
			public const int txtEmailInputField = 2131034380;
			
			// aapt resource value: 0x7f05007c
			public const int txtFare = 2131034236;
			
			// aapt resource value: 0x7f050019
			public const int txtFurtherRequirements = 2131034137;
			
			// aapt resource value: 0x7f05006a
			public const int txtHouseNo = 2131034218;
			
			// aapt resource value: 0x7f05010d
			public const int txtKm = 2131034381;
			
			// aapt resource value: 0x7f050065
			public const int txtLocation = 2131034213;
			
			// aapt resource value: 0x7f05004d
			public const int txtMake = 2131034189;
			
			// aapt resource value: 0x7f05004c
			public const int txtMakeLabel = 2131034188;
			
			// aapt resource value: 0x7f05010e
			public const int txtNameInputField = 2131034382;
			
			// aapt resource value: 0x7f050092
			public const int txtNo1 = 2131034258;
			
			// aapt resource value: 0x7f050093
			public const int txtNo2 = 2131034259;
			
			// aapt resource value: 0x7f050094
			public const int txtNo3 = 2131034260;
			
			// aapt resource value: 0x7f050095
			public const int txtNo4 = 2131034261;
			
			// aapt resource value: 0x7f050083
			public const int txtNotes = 2131034243;
			
			// aapt resource value: 0x7f05007a
			public const int txtNotificationMessage = 2131034234;
			
			// aapt resource value: 0x7f050079
			public const int txtNotificationTitle = 2131034233;
			
			// aapt resource value: 0x7f05010f
			public const int txtNumber = 2131034383;
			
			// aapt resource value: 0x7f050081
			public const int txtPassengers = 2131034241;
			
			// aapt resource value: 0x7f050110
			public const int txtPhoneNumInputField = 2131034384;
			
			// aapt resource value: 0x7f05007f
			public const int txtPickup = 2131034239;
			
			// aapt resource value: 0x7f05007e
			public const int txtPickupTime = 2131034238;
			
			// aapt resource value: 0x7f050111
			public const int txtPostcode = 2131034385;
			
			// aapt resource value: 0x7f05008f
			public const int txtPrivacyPolicy = 2131034255;
			
			// aapt resource value: 0x7f050112
			public const int txtProgress = 2131034386;
			
			// aapt resource value: 0x7f050113
			public const int txtProvideInfo = 2131034387;
			
			// aapt resource value: 0x7f050044
			public const int txtReference = 2131034180;
			
			// aapt resource value: 0x7f05004f
			public const int txtRegistration = 2131034191;
			
			// aapt resource value: 0x7f050098
			public const int txtRegistrationAccountCode = 2131034264;
			
			// aapt resource value: 0x7f05009a
			public const int txtRegistrationAccountPassword = 2131034266;
			
			// aapt resource value: 0x7f05008c
			public const int txtRegistrationEmail = 2131034252;
			
			// aapt resource value: 0x7f05004e
			public const int txtRegistrationLabel = 2131034190;
			
			// aapt resource value: 0x7f05008b
			public const int txtRegistrationName = 2131034251;
			
			// aapt resource value: 0x7f05008a
			public const int txtRegistrationPhone = 2131034250;
			
			// aapt resource value: 0x7f050114
			public const int txtStreet = 2131034388;
			
			// aapt resource value: 0x7f050043
			public const int txtSubtitle = 2131034179;
			
			// aapt resource value: 0x7f050115
			public const int txtText = 2131034389;
			
			// aapt resource value: 0x7f050037
			public const int txtTitle = 2131034167;
			
			// aapt resource value: 0x7f050082
			public const int txtVehicle = 2131034242;
			
			// aapt resource value: 0x7f050116
			public const int txtVerificationDigit1 = 2131034390;
			
			// aapt resource value: 0x7f050117
			public const int txtVerificationDigit2 = 2131034391;
			
			// aapt resource value: 0x7f050118
			public const int txtVerificationDigit3 = 2131034392;
			
			// aapt resource value: 0x7f050119
			public const int txtVerificationDigit4 = 2131034393;
			
			// aapt resource value: 0x7f05011a
			public const int typeAV = 2131034394;
			
			// aapt resource value: 0x7f05011b
			public const int typeCL = 2131034395;
			
			// aapt resource value: 0x7f05011c
			public const int typeDG = 2131034396;
			
			// aapt resource value: 0x7f05011d
			public const int typeKR = 2131034397;
			
			// aapt resource value: 0x7f05011e
			public const int typeTV = 2131034398;
			
			// aapt resource value: 0x7f05011f
			public const int updatewebview = 2131034399;
			
			// aapt resource value: 0x7f050120
			public const int upgrade_button = 2131034400;
			
			// aapt resource value: 0x7f050121
			public const int upgrade_text = 2131034401;
			
			// aapt resource value: 0x7f050122
			public const int upgrade_title = 2131034402;
			
			// aapt resource value: 0x7f050123
			public const int upgradelayout = 2131034403;
			
			// aapt resource value: 0x7f050124
			public const int vehicle_picker_container = 2131034404;
			
			// aapt resource value: 0x7f050125
			public const int vehicle_type_response = 2131034405;
			
			// aapt resource value: 0x7f05007d
			public const int view1 = 2131034237;
			
			// aapt resource value: 0x7f050035
			public const int web = 2131034165;
			
			// aapt resource value: 0x7f050126
			public const int when_response = 2131034406;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f03002b
			public const int ActiveBookingsLayout = 2130903083;
			
			// aapt resource value: 0x7f030000
			public const int ActiveBookingsList = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ActiveBookingsListItem = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int AdditionalInfo = 2130903042;
			
			// aapt resource value: 0x7f03002c
			public const int AdditionalInfoPassengers = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int AdditionalInfoPassengersRow = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int AdditionalInfoRequirement = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int AdditionalInfoRequirementRow = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int AdditionalInfoVehiclePassengerPicker = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int AdditionalInfoVehicleType = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int AdditionalInfoVehicleTypeRow = 2130903090;
			
			// aapt resource value: 0x7f030003
			public const int AddressListItem = 2130903043;
			
			// aapt resource value: 0x7f030033
			public const int AddressListItemCard = 2130903091;
			
			// aapt resource value: 0x7f030004
			public const int AddressPicker = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int AddressSearch = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int AddressSearchAddressFirst = 2130903046;
			
			// aapt resource value: 0x7f030034
			public const int AddressSearchAltNumberLayout = 2130903092;
			
			// aapt resource value: 0x7f030007
			public const int AddressSearchAlternate = 2130903047;
			
			// aapt resource value: 0x7f030035
			public const int AddressSearchAlternateLayout = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int AddressSearchLayout = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int AddressSearchOptions = 2130903095;
			
			// aapt resource value: 0x7f030008
			public const int AppUpgrade = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int Booking = 2130903049;
			
			// aapt resource value: 0x7f030038
			public const int BookingCommonLayout = 2130903096;
			
			// aapt resource value: 0x7f03000a
			public const int BookingCompleted = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int BookingRequirementList = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int BookingRequirementListItem = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int BookingTrack = 2130903053;
			
			// aapt resource value: 0x7f030039
			public const int BookingTrackActivity = 2130903097;
			
			// aapt resource value: 0x7f03000e
			public const int CabExchangeInfo = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int CabMediaCategory = 2130903055;
			
			// aapt resource value: 0x7f03003a
			public const int CabMediaCategoryOffers = 2130903098;
			
			// aapt resource value: 0x7f030010
			public const int CabMediaCoupon = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int CabMediaPlaylist = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int CabMediaPlaylistCategoryItem = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int CabMediaPlaylistCouponItem = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int CancelBooking = 2130903060;
			
			// aapt resource value: 0x7f03003b
			public const int CancelBookingLayout = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int ExchangeInformation = 2130903100;
			
			// aapt resource value: 0x7f030015
			public const int FavouritesListItem = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int Location = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int LocationEdit = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int LocationList = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int LocationListItem = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int Main = 2130903066;
			
			// aapt resource value: 0x7f03003d
			public const int MainView = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int ModalReturnActivity = 2130903102;
			
			// aapt resource value: 0x7f03001b
			public const int MultiCompany = 2130903067;
			
			// aapt resource value: 0x7f03003f
			public const int MultiCompanyItem = 2130903103;
			
			// aapt resource value: 0x7f03001c
			public const int Notification = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int Payment = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int PostcodeSearch = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int PostcodeSearchAddressFirst = 2130903071;
			
			// aapt resource value: 0x7f030040
			public const int PostcodeSearchAltNumberLayout = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int PostcodeSearchLayout = 2130903105;
			
			// aapt resource value: 0x7f030020
			public const int PrivacyPolicy = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int Registration = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int RegistrationConfirm = 2130903074;
			
			// aapt resource value: 0x7f030042
			public const int RegistrationConfirmationView = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int RegistrationRegistrationAccView = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int RegistrationRegistrationView = 2130903108;
			
			// aapt resource value: 0x7f030023
			public const int RegistrationWithAccount = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int SendMessage = 2130903076;
			
			// aapt resource value: 0x7f030045
			public const int SendMessageLayout = 2130903109;
			
			// aapt resource value: 0x7f030025
			public const int Test = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int VehicleList = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int VehicleListItem = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int VehiclePassengerList = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int VehiclePassengerListItem = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int VehiclePicker = 2130903082;
			
			// aapt resource value: 0x7f030046
			public const int bookings_list_item = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int cabmediacategory = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int cabmediacoupon = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int cabmediacoupon_list = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int cabmediaplaylist = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int location_v2 = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int notification = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int upgradepage = 2130903117;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f060016
			public const int ApplicationName = 2131099670;
			
			// aapt resource value: 0x7f0600b4
			public const int BOOKING_JOB_JOB_ACTION_YES = 2131099828;
			
			// aapt resource value: 0x7f060015
			public const int BookButton = 2131099669;
			
			// aapt resource value: 0x7f0600b5
			public const int BookingStatusNotification = 2131099829;
			
			// aapt resource value: 0x7f0600b6
			public const int CabMediaWaitMessage = 2131099830;
			
			// aapt resource value: 0x7f0600b7
			public const int CabMediaWaitTitle = 2131099831;
			
			// aapt resource value: 0x7f0600b8
			public const int MediaNotification = 2131099832;
			
			// aapt resource value: 0x7f060018
			public const int NotificationTitle = 2131099672;
			
			// aapt resource value: 0x7f0600b9
			public const int OkayDialogMessage = 2131099833;
			
			// aapt resource value: 0x7f060017
			public const int ServiceName = 2131099671;
			
			// aapt resource value: 0x7f0600b0
			public const int account_details_are_invalid = 2131099824;
			
			// aapt resource value: 0x7f06002f
			public const int additional_info_further_requirments = 2131099695;
			
			// aapt resource value: 0x7f060032
			public const int additional_info_options = 2131099698;
			
			// aapt resource value: 0x7f060033
			public const int additional_info_select_vehicle_type = 2131099699;
			
			// aapt resource value: 0x7f06002e
			public const int additional_info_title = 2131099694;
			
			// aapt resource value: 0x7f060030
			public const int additional_info_vehicle_and_passengers = 2131099696;
			
			// aapt resource value: 0x7f060031
			public const int additional_info_vehicle_and_passengers_action = 2131099697;
			
			// aapt resource value: 0x7f06005c
			public const int address_picker_as_directed = 2131099740;
			
			// aapt resource value: 0x7f06005d
			public const int address_picker_favourites = 2131099741;
			
			// aapt resource value: 0x7f0600b3
			public const int address_search_action = 2131099827;
			
			// aapt resource value: 0x7f060060
			public const int address_search_address = 2131099744;
			
			// aapt resource value: 0x7f060064
			public const int address_search_destination = 2131099748;
			
			// aapt resource value: 0x7f06006b
			public const int address_search_extra = 2131099755;
			
			// aapt resource value: 0x7f06005e
			public const int address_search_hint = 2131099742;
			
			// aapt resource value: 0x7f06005f
			public const int address_search_house_no_hint = 2131099743;
			
			// aapt resource value: 0x7f0600ba
			public const int address_search_km_hint = 2131099834;
			
			// aapt resource value: 0x7f060062
			public const int address_search_map_location = 2131099746;
			
			// aapt resource value: 0x7f060069
			public const int address_search_nationwide = 2131099753;
			
			// aapt resource value: 0x7f06006a
			public const int address_search_nationwide_ask = 2131099754;
			
			// aapt resource value: 0x7f06006c
			public const int address_search_no_google_play_services = 2131099756;
			
			// aapt resource value: 0x7f060065
			public const int address_search_no_results = 2131099749;
			
			// aapt resource value: 0x7f060068
			public const int address_search_not_found = 2131099752;
			
			// aapt resource value: 0x7f060063
			public const int address_search_pickup = 2131099747;
			
			// aapt resource value: 0x7f060061
			public const int address_search_postcode = 2131099745;
			
			// aapt resource value: 0x7f060066
			public const int address_search_remove_favourites = 2131099750;
			
			// aapt resource value: 0x7f0600bb
			public const int address_search_street_hint = 2131099835;
			
			// aapt resource value: 0x7f060067
			public const int address_search_sublist_no_results = 2131099751;
			
			// aapt resource value: 0x7f0600bc
			public const int address_type_av = 2131099836;
			
			// aapt resource value: 0x7f0600bd
			public const int address_type_cl = 2131099837;
			
			// aapt resource value: 0x7f0600be
			public const int address_type_dg = 2131099838;
			
			// aapt resource value: 0x7f0600bf
			public const int address_type_kr = 2131099839;
			
			// aapt resource value: 0x7f0600c0
			public const int address_type_tv = 2131099840;
			
			// aapt resource value: 0x7f06000f
			public const int auth_client_availability_notification_title = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int auth_client_play_services_err_notification_msg = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int auth_client_requested_by_msg = 2131099665;
			
			// aapt resource value: 0x7f060073
			public const int booking_action = 2131099763;
			
			// aapt resource value: 0x7f060072
			public const int booking_additional_info = 2131099762;
			
			// aapt resource value: 0x7f06006e
			public const int booking_date_time = 2131099758;
			
			// aapt resource value: 0x7f060070
			public const int booking_destination = 2131099760;
			
			// aapt resource value: 0x7f0600c1
			public const int booking_destination_address = 2131099841;
			
			// aapt resource value: 0x7f0600c2
			public const int booking_destination_directed = 2131099842;
			
			// aapt resource value: 0x7f060071
			public const int booking_destination_optional = 2131099761;
			
			// aapt resource value: 0x7f060074
			public const int booking_destination_required = 2131099764;
			
			// aapt resource value: 0x7f0600c3
			public const int booking_error_required_destination = 2131099843;
			
			// aapt resource value: 0x7f0600c4
			public const int booking_failure_message_invalid_account = 2131099844;
			
			// aapt resource value: 0x7f0600c5
			public const int booking_failure_title = 2131099845;
			
			// aapt resource value: 0x7f0600c6
			public const int booking_further_details_status = 2131099846;
			
			// aapt resource value: 0x7f06006f
			public const int booking_pickup = 2131099759;
			
			// aapt resource value: 0x7f0600c7
			public const int booking_pickup_address = 2131099847;
			
			// aapt resource value: 0x7f0600c8
			public const int booking_status_1 = 2131099848;
			
			// aapt resource value: 0x7f0600c9
			public const int booking_status_2 = 2131099849;
			
			// aapt resource value: 0x7f0600ca
			public const int booking_status_3 = 2131099850;
			
			// aapt resource value: 0x7f0600cb
			public const int booking_status_4 = 2131099851;
			
			// aapt resource value: 0x7f0600cc
			public const int booking_status_7 = 2131099852;
			
			// aapt resource value: 0x7f0600cd
			public const int booking_status_8 = 2131099853;
			
			// aapt resource value: 0x7f0600ce
			public const int booking_status_9 = 2131099854;
			
			// aapt resource value: 0x7f060053
			public const int booking_status_booked = 2131099731;
			
			// aapt resource value: 0x7f060058
			public const int booking_status_cancelled = 2131099736;
			
			// aapt resource value: 0x7f0600cf
			public const int booking_status_complete = 2131099855;
			
			// aapt resource value: 0x7f060057
			public const int booking_status_completed = 2131099735;
			
			// aapt resource value: 0x7f06004c
			public const int booking_status_destination = 2131099724;
			
			// aapt resource value: 0x7f060059
			public const int booking_status_no_one_at_pickup = 2131099737;
			
			// aapt resource value: 0x7f060056
			public const int booking_status_on_board = 2131099734;
			
			// aapt resource value: 0x7f06005a
			public const int booking_status_payment_pending = 2131099738;
			
			// aapt resource value: 0x7f06004b
			public const int booking_status_pickup = 2131099723;
			
			// aapt resource value: 0x7f060055
			public const int booking_status_taxi_has_arrived = 2131099733;
			
			// aapt resource value: 0x7f06004a
			public const int booking_status_taxi_location = 2131099722;
			
			// aapt resource value: 0x7f060054
			public const int booking_status_taxi_on_its_way = 2131099732;
			
			// aapt resource value: 0x7f060049
			public const int booking_status_title = 2131099721;
			
			// aapt resource value: 0x7f0600d0
			public const int booking_status_unavailable = 2131099856;
			
			// aapt resource value: 0x7f06005b
			public const int booking_status_unknown = 2131099739;
			
			// aapt resource value: 0x7f0600d1
			public const int booking_success_message = 2131099857;
			
			// aapt resource value: 0x7f0600d2
			public const int booking_success_title = 2131099858;
			
			// aapt resource value: 0x7f06006d
			public const int booking_title = 2131099757;
			
			// aapt resource value: 0x7f0600d3
			public const int bookinggatewaybookingaccepted = 2131099859;
			
			// aapt resource value: 0x7f0600d4
			public const int bookinggatewaybookingcalling = 2131099860;
			
			// aapt resource value: 0x7f0600d5
			public const int bookinggatewaybookingonroute = 2131099861;
			
			// aapt resource value: 0x7f0600d6
			public const int bookinggatewaybookingwaiting = 2131099862;
			
			// aapt resource value: 0x7f0600d7
			public const int bookinggatewaycompleted = 2131099863;
			
			// aapt resource value: 0x7f0600d8
			public const int bookinggatewaynotcompleted = 2131099864;
			
			// aapt resource value: 0x7f0600d9
			public const int bookinggatewaypassengeronboad = 2131099865;
			
			// aapt resource value: 0x7f0600b1
			public const int cab_exchange_info = 2131099825;
			
			// aapt resource value: 0x7f0600da
			public const int cab_exchange_msg = 2131099866;
			
			// aapt resource value: 0x7f06009d
			public const int cab_media_categories = 2131099805;
			
			// aapt resource value: 0x7f0600a0
			public const int cab_media_coupon_remove_message = 2131099808;
			
			// aapt resource value: 0x7f06009f
			public const int cab_media_coupon_remove_title = 2131099807;
			
			// aapt resource value: 0x7f06009e
			public const int cab_media_coupons = 2131099806;
			
			// aapt resource value: 0x7f06009c
			public const int cab_media_get_coupon = 2131099804;
			
			// aapt resource value: 0x7f0600db
			public const int cab_media_remove_coupon_no = 2131099867;
			
			// aapt resource value: 0x7f0600dc
			public const int cab_media_remove_coupon_text = 2131099868;
			
			// aapt resource value: 0x7f0600dd
			public const int cab_media_remove_coupon_title = 2131099869;
			
			// aapt resource value: 0x7f0600de
			public const int cab_media_remove_coupon_yes = 2131099870;
			
			// aapt resource value: 0x7f06009b
			public const int cab_media_title = 2131099803;
			
			// aapt resource value: 0x7f0600a5
			public const int cancel = 2131099813;
			
			// aapt resource value: 0x7f0600df
			public const int cancel_booking_message = 2131099871;
			
			// aapt resource value: 0x7f0600e0
			public const int cancel_booking_no = 2131099872;
			
			// aapt resource value: 0x7f060076
			public const int cancel_booking_question = 2131099766;
			
			// aapt resource value: 0x7f060075
			public const int cancel_booking_title = 2131099765;
			
			// aapt resource value: 0x7f0600a6
			public const int close = 2131099814;
			
			// aapt resource value: 0x7f06004d
			public const int colour = 2131099725;
			
			// aapt resource value: 0x7f060006
			public const int common_google_play_services_enable_button = 2131099654;
			
			// aapt resource value: 0x7f060005
			public const int common_google_play_services_enable_text = 2131099653;
			
			// aapt resource value: 0x7f060004
			public const int common_google_play_services_enable_title = 2131099652;
			
			// aapt resource value: 0x7f060003
			public const int common_google_play_services_install_button = 2131099651;
			
			// aapt resource value: 0x7f060001
			public const int common_google_play_services_install_text_phone = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int common_google_play_services_install_text_tablet = 2131099650;
			
			// aapt resource value: 0x7f060000
			public const int common_google_play_services_install_title = 2131099648;
			
			// aapt resource value: 0x7f060009
			public const int common_google_play_services_unknown_issue = 2131099657;
			
			// aapt resource value: 0x7f06000b
			public const int common_google_play_services_unsupported_text = 2131099659;
			
			// aapt resource value: 0x7f06000a
			public const int common_google_play_services_unsupported_title = 2131099658;
			
			// aapt resource value: 0x7f06000c
			public const int common_google_play_services_update_button = 2131099660;
			
			// aapt resource value: 0x7f060008
			public const int common_google_play_services_update_text = 2131099656;
			
			// aapt resource value: 0x7f060007
			public const int common_google_play_services_update_title = 2131099655;
			
			// aapt resource value: 0x7f06000d
			public const int common_signin_button_text = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int common_signin_button_text_long = 2131099662;
			
			// aapt resource value: 0x7f060048
			public const int current_bookings_delete_message = 2131099720;
			
			// aapt resource value: 0x7f060047
			public const int current_bookings_delete_title = 2131099719;
			
			// aapt resource value: 0x7f060042
			public const int current_bookings_from = 2131099714;
			
			// aapt resource value: 0x7f060041
			public const int current_bookings_no_cancel_message = 2131099713;
			
			// aapt resource value: 0x7f060040
			public const int current_bookings_no_cancel_title = 2131099712;
			
			// aapt resource value: 0x7f060046
			public const int current_bookings_offers = 2131099718;
			
			// aapt resource value: 0x7f0600e1
			public const int current_bookings_options = 2131099873;
			
			// aapt resource value: 0x7f060044
			public const int current_bookings_ref = 2131099716;
			
			// aapt resource value: 0x7f0600e2
			public const int current_bookings_remove_msg = 2131099874;
			
			// aapt resource value: 0x7f0600e3
			public const int current_bookings_remove_title = 2131099875;
			
			// aapt resource value: 0x7f0600e4
			public const int current_bookings_status_alert_title = 2131099876;
			
			// aapt resource value: 0x7f06003f
			public const int current_bookings_title = 2131099711;
			
			// aapt resource value: 0x7f060043
			public const int current_bookings_to = 2131099715;
			
			// aapt resource value: 0x7f060045
			public const int current_bookings_track = 2131099717;
			
			// aapt resource value: 0x7f0600e5
			public const int dialog_no = 2131099877;
			
			// aapt resource value: 0x7f0600e6
			public const int dialog_ok = 2131099878;
			
			// aapt resource value: 0x7f0600e7
			public const int dialog_yes = 2131099879;
			
			// aapt resource value: 0x7f0600a1
			public const int empty = 2131099809;
			
			// aapt resource value: 0x7f0600a4
			public const int error_connection = 2131099812;
			
			// aapt resource value: 0x7f060050
			public const int eta = 2131099728;
			
			// aapt resource value: 0x7f0600e8
			public const int favourites_confirm_delete_title = 2131099880;
			
			// aapt resource value: 0x7f060052
			public const int getting_info = 2131099730;
			
			// aapt resource value: 0x7f060019
			public const int google_maps_key = 2131099673;
			
			// aapt resource value: 0x7f06001a
			public const int google_maps_key_debug = 2131099674;
			
			// aapt resource value: 0x7f0600e9
			public const int google_play_services_disabled = 2131099881;
			
			// aapt resource value: 0x7f060034
			public const int location_center_on_me = 2131099700;
			
			// aapt resource value: 0x7f060012
			public const int location_client_ulr_inactive_age_under_13 = 2131099666;
			
			// aapt resource value: 0x7f060013
			public const int location_client_ulr_inactive_age_unknown = 2131099667;
			
			// aapt resource value: 0x7f060014
			public const int location_client_ulr_inactive_unknown_restriction = 2131099668;
			
			// aapt resource value: 0x7f06003e
			public const int location_confirm = 2131099710;
			
			// aapt resource value: 0x7f060039
			public const int location_edit_hint = 2131099705;
			
			// aapt resource value: 0x7f0600ea
			public const int location_edit_hint_house_number_map_optional = 2131099882;
			
			// aapt resource value: 0x7f0600eb
			public const int location_edit_hint_house_number_map_required = 2131099883;
			
			// aapt resource value: 0x7f060038
			public const int location_edit_title = 2131099704;
			
			// aapt resource value: 0x7f0600ec
			public const int location_error_setting_play_store_button = 2131099884;
			
			// aapt resource value: 0x7f0600ed
			public const int location_error_settings_cancel_button = 2131099885;
			
			// aapt resource value: 0x7f06003c
			public const int location_no_address = 2131099708;
			
			// aapt resource value: 0x7f060037
			public const int location_no_results = 2131099703;
			
			// aapt resource value: 0x7f06003d
			public const int location_refine = 2131099709;
			
			// aapt resource value: 0x7f0600ee
			public const int location_refine_title = 2131099886;
			
			// aapt resource value: 0x7f0600ef
			public const int location_search_error = 2131099887;
			
			// aapt resource value: 0x7f06003b
			public const int location_searching_message = 2131099707;
			
			// aapt resource value: 0x7f0600f0
			public const int location_searching_text = 2131099888;
			
			// aapt resource value: 0x7f060036
			public const int location_select_address = 2131099702;
			
			// aapt resource value: 0x7f060035
			public const int location_select_location = 2131099701;
			
			// aapt resource value: 0x7f0600f1
			public const int location_select_title = 2131099889;
			
			// aapt resource value: 0x7f06003a
			public const int location_withstreet_edit_hint = 2131099706;
			
			// aapt resource value: 0x7f0600f2
			public const int main_about = 2131099890;
			
			// aapt resource value: 0x7f060077
			public const int main_book_a_cab = 2131099767;
			
			// aapt resource value: 0x7f0600f3
			public const int main_call = 2131099891;
			
			// aapt resource value: 0x7f060078
			public const int main_current_bookings = 2131099768;
			
			// aapt resource value: 0x7f06007b
			public const int main_no_offers_message = 2131099771;
			
			// aapt resource value: 0x7f06007a
			public const int main_no_offers_title = 2131099770;
			
			// aapt resource value: 0x7f060079
			public const int main_personal_details = 2131099769;
			
			// aapt resource value: 0x7f06004e
			public const int make = 2131099726;
			
			// aapt resource value: 0x7f0600f4
			public const int map_destination = 2131099892;
			
			// aapt resource value: 0x7f0600f5
			public const int map_pickup = 2131099893;
			
			// aapt resource value: 0x7f0600f6
			public const int map_taxi_location = 2131099894;
			
			// aapt resource value: 0x7f060051
			public const int minutes = 2131099729;
			
			// aapt resource value: 0x7f0600f7
			public const int msg_cancel_prepayed_booking = 2131099895;
			
			// aapt resource value: 0x7f0600f8
			public const int multi_company_description = 2131099896;
			
			// aapt resource value: 0x7f0600b2
			public const int multicompany_book_in_this_area = 2131099826;
			
			// aapt resource value: 0x7f0600aa
			public const int no = 2131099818;
			
			// aapt resource value: 0x7f0600f9
			public const int no_text = 2131099897;
			
			// aapt resource value: 0x7f0600ae
			public const int not_now = 2131099822;
			
			// aapt resource value: 0x7f060093
			public const int notification_booking_status_booked = 2131099795;
			
			// aapt resource value: 0x7f060094
			public const int notification_booking_status_cancelled = 2131099796;
			
			// aapt resource value: 0x7f060095
			public const int notification_booking_status_completed = 2131099797;
			
			// aapt resource value: 0x7f060096
			public const int notification_booking_status_passenger_on_board = 2131099798;
			
			// aapt resource value: 0x7f060097
			public const int notification_booking_status_payment_pending = 2131099799;
			
			// aapt resource value: 0x7f060098
			public const int notification_booking_status_taxi_arrived = 2131099800;
			
			// aapt resource value: 0x7f060099
			public const int notification_booking_status_taxi_on_its_way = 2131099801;
			
			// aapt resource value: 0x7f06009a
			public const int notification_cab_media_summary = 2131099802;
			
			// aapt resource value: 0x7f0600a7
			public const int ok = 2131099815;
			
			// aapt resource value: 0x7f0600a3
			public const int passenger = 2131099811;
			
			// aapt resource value: 0x7f0600fa
			public const int passengers = 2131099898;
			
			// aapt resource value: 0x7f060091
			public const int payment_cab_exchange = 2131099793;
			
			// aapt resource value: 0x7f060092
			public const int payment_cab_exchange_complete = 2131099794;
			
			// aapt resource value: 0x7f06008d
			public const int payment_cancel = 2131099789;
			
			// aapt resource value: 0x7f060090
			public const int payment_confirmation_error_title = 2131099792;
			
			// aapt resource value: 0x7f06008f
			public const int payment_confirmation_success_subtitle = 2131099791;
			
			// aapt resource value: 0x7f06008e
			public const int payment_confirmation_success_title = 2131099790;
			
			// aapt resource value: 0x7f060084
			public const int payment_destination = 2131099780;
			
			// aapt resource value: 0x7f06008b
			public const int payment_estimated_fare_error = 2131099787;
			
			// aapt resource value: 0x7f060081
			public const int payment_fare = 2131099777;
			
			// aapt resource value: 0x7f060087
			public const int payment_notes = 2131099783;
			
			// aapt resource value: 0x7f060085
			public const int payment_passengers = 2131099781;
			
			// aapt resource value: 0x7f06008a
			public const int payment_pay_account = 2131099786;
			
			// aapt resource value: 0x7f060088
			public const int payment_pay_card = 2131099784;
			
			// aapt resource value: 0x7f060089
			public const int payment_pay_cash = 2131099785;
			
			// aapt resource value: 0x7f060083
			public const int payment_pickup = 2131099779;
			
			// aapt resource value: 0x7f060082
			public const int payment_pickup_time = 2131099778;
			
			// aapt resource value: 0x7f060080
			public const int payment_title = 2131099776;
			
			// aapt resource value: 0x7f060086
			public const int payment_vehicle = 2131099782;
			
			// aapt resource value: 0x7f06008c
			public const int payment_warning = 2131099788;
			
			// aapt resource value: 0x7f06007d
			public const int postcode_search_hint = 2131099773;
			
			// aapt resource value: 0x7f06007c
			public const int postcode_search_house_no_hint = 2131099772;
			
			// aapt resource value: 0x7f0600fb
			public const int reference_rival = 2131099899;
			
			// aapt resource value: 0x7f0600ab
			public const int refresh = 2131099819;
			
			// aapt resource value: 0x7f06002a
			public const int register_accountcode_hint = 2131099690;
			
			// aapt resource value: 0x7f06002b
			public const int register_accountpassword_hint = 2131099691;
			
			// aapt resource value: 0x7f06001d
			public const int register_action = 2131099677;
			
			// aapt resource value: 0x7f06002d
			public const int register_confirm_invalid_code = 2131099693;
			
			// aapt resource value: 0x7f06002c
			public const int register_confirm_title = 2131099692;
			
			// aapt resource value: 0x7f060022
			public const int register_email_hint = 2131099682;
			
			// aapt resource value: 0x7f060021
			public const int register_email_optional_hint = 2131099681;
			
			// aapt resource value: 0x7f06001e
			public const int register_info = 2131099678;
			
			// aapt resource value: 0x7f060026
			public const int register_invalid_phone = 2131099686;
			
			// aapt resource value: 0x7f060020
			public const int register_name_hint = 2131099680;
			
			// aapt resource value: 0x7f06001f
			public const int register_phone_hint = 2131099679;
			
			// aapt resource value: 0x7f060028
			public const int register_privacy_policy = 2131099688;
			
			// aapt resource value: 0x7f060029
			public const int register_privacy_policy_not_available = 2131099689;
			
			// aapt resource value: 0x7f060025
			public const int register_required_email = 2131099685;
			
			// aapt resource value: 0x7f060024
			public const int register_required_name = 2131099684;
			
			// aapt resource value: 0x7f060023
			public const int register_required_phone = 2131099683;
			
			// aapt resource value: 0x7f06001c
			public const int register_title = 2131099676;
			
			// aapt resource value: 0x7f060027
			public const int register_update = 2131099687;
			
			// aapt resource value: 0x7f06004f
			public const int registration = 2131099727;
			
			// aapt resource value: 0x7f0600fc
			public const int registration_btnContinue = 2131099900;
			
			// aapt resource value: 0x7f0600fd
			public const int registration_code_incorrect = 2131099901;
			
			// aapt resource value: 0x7f0600fe
			public const int registration_email_asterisk_hint = 2131099902;
			
			// aapt resource value: 0x7f0600ff
			public const int registration_no_privacy_policy_message = 2131099903;
			
			// aapt resource value: 0x7f060100
			public const int registration_saved_toast = 2131099904;
			
			// aapt resource value: 0x7f06001b
			public const int registration_title = 2131099675;
			
			// aapt resource value: 0x7f060101
			public const int registration_toast_email_required = 2131099905;
			
			// aapt resource value: 0x7f060102
			public const int registration_toast_name_required = 2131099906;
			
			// aapt resource value: 0x7f060103
			public const int registration_toast_phonenumber_invalid = 2131099907;
			
			// aapt resource value: 0x7f060104
			public const int registration_toast_phonenumber_required = 2131099908;
			
			// aapt resource value: 0x7f0600ac
			public const int save = 2131099820;
			
			// aapt resource value: 0x7f0600a8
			public const int search = 2131099816;
			
			// aapt resource value: 0x7f060105
			public const int search_address_extras_message = 2131099909;
			
			// aapt resource value: 0x7f060106
			public const int search_address_nationwide = 2131099910;
			
			// aapt resource value: 0x7f060107
			public const int search_address_not_found = 2131099911;
			
			// aapt resource value: 0x7f060108
			public const int search_address_show_more = 2131099912;
			
			// aapt resource value: 0x7f060109
			public const int search_address_sublist_message = 2131099913;
			
			// aapt resource value: 0x7f06010a
			public const int search_address_try_nationwide = 2131099914;
			
			// aapt resource value: 0x7f06010b
			public const int select_vehicle_and_passengers = 2131099915;
			
			// aapt resource value: 0x7f06010c
			public const int send_message_error = 2131099916;
			
			// aapt resource value: 0x7f06007f
			public const int send_message_title = 2131099775;
			
			// aapt resource value: 0x7f06007e
			public const int send_message_try_again = 2131099774;
			
			// aapt resource value: 0x7f0600ad
			public const int submit = 2131099821;
			
			// aapt resource value: 0x7f0600af
			public const int update = 2131099823;
			
			// aapt resource value: 0x7f06010d
			public const int vehicle_info_arriving_in = 2131099917;
			
			// aapt resource value: 0x7f06010e
			public const int vehicle_info_arriving_soon = 2131099918;
			
			// aapt resource value: 0x7f06010f
			public const int vehicle_reg = 2131099919;
			
			// aapt resource value: 0x7f0600a2
			public const int version = 2131099810;
			
			// aapt resource value: 0x7f060110
			public const int version_header = 2131099920;
			
			// aapt resource value: 0x7f0600a9
			public const int yes = 2131099817;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public class Style
		{
			
			// aapt resource value: 0x7f070010
			public const int addressSearchOptionMedium = 2131165200;
			
			// aapt resource value: 0x7f070000
			public const int background = 2131165184;
			
			// aapt resource value: 0x7f07000b
			public const int booking_status = 2131165195;
			
			// aapt resource value: 0x7f070001
			public const int button = 2131165185;
			
			// aapt resource value: 0x7f070005
			public const int button_call = 2131165189;
			
			// aapt resource value: 0x7f070004
			public const int button_main = 2131165188;
			
			// aapt resource value: 0x7f07000a
			public const int button_main_image = 2131165194;
			
			// aapt resource value: 0x7f070009
			public const int button_main_text = 2131165193;
			
			// aapt resource value: 0x7f070002
			public const int button_red = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int button_small = 2131165187;
			
			// aapt resource value: 0x7f07000f
			public const int error_message = 2131165199;
			
			// aapt resource value: 0x7f070006
			public const int list = 2131165190;
			
			// aapt resource value: 0x7f07000e
			public const int list_rounded = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int notification_subtitle = 2131165197;
			
			// aapt resource value: 0x7f07000c
			public const int notification_title = 2131165196;
			
			// aapt resource value: 0x7f070008
			public const int subtitle = 2131165192;
			
			// aapt resource value: 0x7f070007
			public const int title = 2131165191;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Styleable
		{
			
			public static int[] MapAttrs = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981};
			
			// aapt resource value: 1
			public const int MapAttrs_cameraBearing = 1;
			
			// aapt resource value: 2
			public const int MapAttrs_cameraTargetLat = 2;
			
			// aapt resource value: 3
			public const int MapAttrs_cameraTargetLng = 3;
			
			// aapt resource value: 4
			public const int MapAttrs_cameraTilt = 4;
			
			// aapt resource value: 5
			public const int MapAttrs_cameraZoom = 5;
			
			// aapt resource value: 6
			public const int MapAttrs_uiCompass = 6;
			
			// aapt resource value: 7
			public const int MapAttrs_uiRotateGestures = 7;
			
			// aapt resource value: 8
			public const int MapAttrs_uiScrollGestures = 8;
			
			// aapt resource value: 9
			public const int MapAttrs_uiTiltGestures = 9;
			
			// aapt resource value: 10
			public const int MapAttrs_uiZoomControls = 10;
			
			// aapt resource value: 11
			public const int MapAttrs_uiZoomGestures = 11;
			
			// aapt resource value: 12
			public const int MapAttrs_useViewLifecycle = 12;
			
			// aapt resource value: 13
			public const int MapAttrs_zOrderOnTop = 13;
			
			// aapt resource value: 0
			public const int MapAttrs_mapType = 0;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
