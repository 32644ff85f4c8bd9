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
			
			// aapt resource value: 0x7f02000a
			public const int bullet = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int bullet_active = 2130837515;
			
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
			
			// aapt resource value: 0x7f020062
			public const int offers = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int offers2 = 2130837603;
			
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
			
			// aapt resource value: 0x7f02006b
			public const int progress_cancel = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int progress_complete = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int progress_completed = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int progress_step1 = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int progress_step2 = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int progress_step3 = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int taxi = 2130837617;
			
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
			
			// aapt resource value: 0x7f050031
			public const int LinearLayout02 = 2131034161;
			
			// aapt resource value: 0x7f050072
			public const int TaxiCompanyLogoView = 2131034226;
			
			// aapt resource value: 0x7f05009b
			public const int activityIndicator = 2131034267;
			
			// aapt resource value: 0x7f050029
			public const int addressEdit = 2131034153;
			
			// aapt resource value: 0x7f05001e
			public const int addressSubTitle = 2131034142;
			
			// aapt resource value: 0x7f05001d
			public const int addressTitle = 2131034141;
			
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
			
			// aapt resource value: 0x7f050076
			public const int btnCallTaxiCompany = 2131034230;
			
			// aapt resource value: 0x7f05006c
			public const int btnChooseLocation = 2131034220;
			
			// aapt resource value: 0x7f05001a
			public const int btnConfig = 2131034138;
			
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
			
			// aapt resource value: 0x7f05003c
			public const int btnPickup = 2131034172;
			
			// aapt resource value: 0x7f050022
			public const int btnPostcode = 2131034146;
			
			// aapt resource value: 0x7f050005
			public const int btnRefresh = 2131034117;
			
			// aapt resource value: 0x7f05008d
			public const int btnRegister = 2131034253;
			
			// aapt resource value: 0x7f050096
			public const int btnSubmit = 2131034262;
			
			// aapt resource value: 0x7f050039
			public const int btnUpgrade = 2131034169;
			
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
			
			// aapt resource value: 0x7f05009d
			public const int cancelButton = 2131034269;
			
			// aapt resource value: 0x7f050048
			public const int chkBookingRequirementStatus = 2131034184;
			
			// aapt resource value: 0x7f05003a
			public const int dateTime = 2131034170;
			
			// aapt resource value: 0x7f050027
			public const int favouritesListView = 2131034151;
			
			// aapt resource value: 0x7f050025
			public const int favouritesView = 2131034149;
			
			// aapt resource value: 0x7f05009f
			public const int frag = 2131034271;
			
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
			
			// aapt resource value: 0x7f05005d
			public const int layoutCategories = 2131034205;
			
			// aapt resource value: 0x7f050053
			public const int layoutCoupon = 2131034195;
			
			// aapt resource value: 0x7f05005b
			public const int layoutCoupons = 2131034203;
			
			// aapt resource value: 0x7f05001f
			public const int layoutExpander = 2131034143;
			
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
			
			// aapt resource value: 0x7f050018
			public const int lblFurtherRequirments = 2131034136;
			
			// aapt resource value: 0x7f05008e
			public const int lblInfo = 2131034254;
			
			// aapt resource value: 0x7f05006d
			public const int lblLocationMain = 2131034221;
			
			// aapt resource value: 0x7f05006e
			public const int lblLocationSecondary = 2131034222;
			
			// aapt resource value: 0x7f050089
			public const int lblRegistrationTitle = 2131034249;
			
			// aapt resource value: 0x7f050090
			public const int lblTitle = 2131034256;
			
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
			
			// aapt resource value: 0x7f050049
			public const int llStatistics = 2131034185;
			
			// aapt resource value: 0x7f050077
			public const int lstMultiCompanies = 2131034231;
			
			// aapt resource value: 0x7f050036
			public const int main = 2131034166;
			
			// aapt resource value: 0x7f050064
			public const int mapsContainer = 2131034212;
			
			// aapt resource value: 0x7f050000
			public const int none = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int normal = 2131034113;
			
			// aapt resource value: 0x7f050088
			public const int postcodeEdit = 2131034248;
			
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
			
			// aapt resource value: 0x7f050078
			public const int relativeLayout1 = 2131034232;
			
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
			
			// aapt resource value: 0x7f05003b
			public const int scroller = 2131034171;
			
			// aapt resource value: 0x7f05002a
			public const int searchButton = 2131034154;
			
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
			
			// aapt resource value: 0x7f050034
			public const int txtAddress = 2131034164;
			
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
			
			// aapt resource value: 0x7f05007c
			public const int txtFare = 2131034236;
			
			// aapt resource value: 0x7f050019
			public const int txtFurtherRequirements = 2131034137;
			
			// aapt resource value: 0x7f05006a
			public const int txtHouseNo = 2131034218;
			
			// aapt resource value: 0x7f050065
			public const int txtLocation = 2131034213;
			
			// aapt resource value: 0x7f05004d
			public const int txtMake = 2131034189;
			
			// aapt resource value: 0x7f05004c
			public const int txtMakeLabel = 2131034188;
			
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
			
			// aapt resource value: 0x7f050081
			public const int txtPassengers = 2131034241;
			
			// aapt resource value: 0x7f05007f
			public const int txtPickup = 2131034239;
			
			// aapt resource value: 0x7f05007e
			public const int txtPickupTime = 2131034238;
			
			// aapt resource value: 0x7f05008f
			public const int txtPrivacyPolicy = 2131034255;
			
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
			
			// aapt resource value: 0x7f050043
			public const int txtSubtitle = 2131034179;
			
			// aapt resource value: 0x7f050037
			public const int txtTitle = 2131034167;
			
			// aapt resource value: 0x7f050082
			public const int txtVehicle = 2131034242;
			
			// aapt resource value: 0x7f05007d
			public const int view1 = 2131034237;
			
			// aapt resource value: 0x7f050035
			public const int web = 2131034165;
			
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
			
			// aapt resource value: 0x7f030000
			public const int ActiveBookingsList = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ActiveBookingsListItem = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int AdditionalInfo = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int AddressListItem = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int AddressPicker = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int AddressSearch = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int AddressSearchAddressFirst = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int AddressSearchAlternate = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int AppUpgrade = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int Booking = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int BookingCompleted = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int BookingRequirementList = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int BookingRequirementListItem = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int BookingTrack = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int CabExchangeInfo = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int CabMediaCategory = 2130903055;
			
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
			
			// aapt resource value: 0x7f03001b
			public const int MultiCompany = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int Notification = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int Payment = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int PostcodeSearch = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int PostcodeSearchAddressFirst = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int PrivacyPolicy = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int Registration = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int RegistrationConfirm = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int RegistrationWithAccount = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int SendMessage = 2130903076;
			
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
			
			// aapt resource value: 0x7f060015
			public const int BookButton = 2131099669;
			
			// aapt resource value: 0x7f060018
			public const int NotificationTitle = 2131099672;
			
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
			
			// aapt resource value: 0x7f060067
			public const int address_search_sublist_no_results = 2131099751;
			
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
			
			// aapt resource value: 0x7f060071
			public const int booking_destination_optional = 2131099761;
			
			// aapt resource value: 0x7f060074
			public const int booking_destination_required = 2131099764;
			
			// aapt resource value: 0x7f06006f
			public const int booking_pickup = 2131099759;
			
			// aapt resource value: 0x7f060053
			public const int booking_status_booked = 2131099731;
			
			// aapt resource value: 0x7f060058
			public const int booking_status_cancelled = 2131099736;
			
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
			
			// aapt resource value: 0x7f06005b
			public const int booking_status_unknown = 2131099739;
			
			// aapt resource value: 0x7f06006d
			public const int booking_title = 2131099757;
			
			// aapt resource value: 0x7f0600b1
			public const int cab_exchange_info = 2131099825;
			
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
			
			// aapt resource value: 0x7f06009b
			public const int cab_media_title = 2131099803;
			
			// aapt resource value: 0x7f0600a5
			public const int cancel = 2131099813;
			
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
			
			// aapt resource value: 0x7f060044
			public const int current_bookings_ref = 2131099716;
			
			// aapt resource value: 0x7f06003f
			public const int current_bookings_title = 2131099711;
			
			// aapt resource value: 0x7f060043
			public const int current_bookings_to = 2131099715;
			
			// aapt resource value: 0x7f060045
			public const int current_bookings_track = 2131099717;
			
			// aapt resource value: 0x7f0600a1
			public const int empty = 2131099809;
			
			// aapt resource value: 0x7f0600a4
			public const int error_connection = 2131099812;
			
			// aapt resource value: 0x7f060050
			public const int eta = 2131099728;
			
			// aapt resource value: 0x7f060052
			public const int getting_info = 2131099730;
			
			// aapt resource value: 0x7f060019
			public const int google_maps_key = 2131099673;
			
			// aapt resource value: 0x7f06001a
			public const int google_maps_key_debug = 2131099674;
			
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
			
			// aapt resource value: 0x7f060038
			public const int location_edit_title = 2131099704;
			
			// aapt resource value: 0x7f06003c
			public const int location_no_address = 2131099708;
			
			// aapt resource value: 0x7f060037
			public const int location_no_results = 2131099703;
			
			// aapt resource value: 0x7f06003d
			public const int location_refine = 2131099709;
			
			// aapt resource value: 0x7f06003b
			public const int location_searching_message = 2131099707;
			
			// aapt resource value: 0x7f060036
			public const int location_select_address = 2131099702;
			
			// aapt resource value: 0x7f060035
			public const int location_select_location = 2131099701;
			
			// aapt resource value: 0x7f06003a
			public const int location_withstreet_edit_hint = 2131099706;
			
			// aapt resource value: 0x7f060077
			public const int main_book_a_cab = 2131099767;
			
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
			
			// aapt resource value: 0x7f060051
			public const int minutes = 2131099729;
			
			// aapt resource value: 0x7f0600b2
			public const int multicompany_book_in_this_area = 2131099826;
			
			// aapt resource value: 0x7f0600aa
			public const int no = 2131099818;
			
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
			
			// aapt resource value: 0x7f06001b
			public const int registration_title = 2131099675;
			
			// aapt resource value: 0x7f0600ac
			public const int save = 2131099820;
			
			// aapt resource value: 0x7f0600a8
			public const int search = 2131099816;
			
			// aapt resource value: 0x7f06007f
			public const int send_message_title = 2131099775;
			
			// aapt resource value: 0x7f06007e
			public const int send_message_try_again = 2131099774;
			
			// aapt resource value: 0x7f0600ad
			public const int submit = 2131099821;
			
			// aapt resource value: 0x7f0600af
			public const int update = 2131099823;
			
			// aapt resource value: 0x7f0600a2
			public const int version = 2131099810;
			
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
