#pragma warning disable 1591

namespace EDIFICE.Droid {
	
	
	public partial class Resource {
		
	    /// <summary>
		/// 	Contains all application resources defined by drawable resources
		///</summary>
		public partial class Drawable {
			
			public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
			
			public const int abc_action_bar_item_background_material = 2130837505;
			
			public const int abc_btn_borderless_material = 2130837506;
			
			public const int abc_btn_check_material = 2130837507;
			
			public const int abc_btn_check_material_anim = 2130837508;
			
			public const int abc_btn_check_to_on_mtrl_000 = 2130837509;
			
			public const int abc_btn_check_to_on_mtrl_015 = 2130837510;
			
			public const int abc_btn_colored_material = 2130837511;
			
			public const int abc_btn_default_mtrl_shape = 2130837512;
			
			public const int abc_btn_radio_material = 2130837513;
			
			public const int abc_btn_radio_material_anim = 2130837514;
			
			public const int abc_btn_radio_to_on_mtrl_000 = 2130837515;
			
			public const int abc_btn_radio_to_on_mtrl_015 = 2130837516;
			
			public const int abc_btn_switch_to_on_mtrl_00001 = 2130837517;
			
			public const int abc_btn_switch_to_on_mtrl_00012 = 2130837518;
			
			public const int abc_cab_background_internal_bg = 2130837519;
			
			public const int abc_cab_background_top_material = 2130837520;
			
			public const int abc_cab_background_top_mtrl_alpha = 2130837521;
			
			public const int abc_control_background_material = 2130837522;
			
			public const int abc_dialog_material_background = 2130837523;
			
			public const int abc_edit_text_material = 2130837524;
			
			public const int abc_ic_ab_back_material = 2130837525;
			
			public const int abc_ic_arrow_drop_right_black_24dp = 2130837526;
			
			public const int abc_ic_clear_material = 2130837527;
			
			public const int abc_ic_commit_search_api_mtrl_alpha = 2130837528;
			
			public const int abc_ic_go_search_api_material = 2130837529;
			
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837530;
			
			public const int abc_ic_menu_cut_mtrl_alpha = 2130837531;
			
			public const int abc_ic_menu_overflow_material = 2130837532;
			
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837533;
			
			public const int abc_ic_menu_selectall_mtrl_alpha = 2130837534;
			
			public const int abc_ic_menu_share_mtrl_alpha = 2130837535;
			
			public const int abc_ic_search_api_material = 2130837536;
			
			public const int abc_ic_star_black_16dp = 2130837537;
			
			public const int abc_ic_star_black_36dp = 2130837538;
			
			public const int abc_ic_star_black_48dp = 2130837539;
			
			public const int abc_ic_star_half_black_16dp = 2130837540;
			
			public const int abc_ic_star_half_black_36dp = 2130837541;
			
			public const int abc_ic_star_half_black_48dp = 2130837542;
			
			public const int abc_ic_voice_search_api_material = 2130837543;
			
			public const int abc_item_background_holo_dark = 2130837544;
			
			public const int abc_item_background_holo_light = 2130837545;
			
			public const int abc_list_divider_material = 2130837546;
			
			public const int abc_list_divider_mtrl_alpha = 2130837547;
			
			public const int abc_list_focused_holo = 2130837548;
			
			public const int abc_list_longpressed_holo = 2130837549;
			
			public const int abc_list_pressed_holo_dark = 2130837550;
			
			public const int abc_list_pressed_holo_light = 2130837551;
			
			public const int abc_list_selector_background_transition_holo_dark = 2130837552;
			
			public const int abc_list_selector_background_transition_holo_light = 2130837553;
			
			public const int abc_list_selector_disabled_holo_dark = 2130837554;
			
			public const int abc_list_selector_disabled_holo_light = 2130837555;
			
			public const int abc_list_selector_holo_dark = 2130837556;
			
			public const int abc_list_selector_holo_light = 2130837557;
			
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837558;
			
			public const int abc_popup_background_mtrl_mult = 2130837559;
			
			public const int abc_ratingbar_indicator_material = 2130837560;
			
			public const int abc_ratingbar_material = 2130837561;
			
			public const int abc_ratingbar_small_material = 2130837562;
			
			public const int abc_scrubber_control_off_mtrl_alpha = 2130837563;
			
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837564;
			
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837565;
			
			public const int abc_scrubber_primary_mtrl_alpha = 2130837566;
			
			public const int abc_scrubber_track_mtrl_alpha = 2130837567;
			
			public const int abc_seekbar_thumb_material = 2130837568;
			
			public const int abc_seekbar_tick_mark_material = 2130837569;
			
			public const int abc_seekbar_track_material = 2130837570;
			
			public const int abc_spinner_mtrl_am_alpha = 2130837571;
			
			public const int abc_spinner_textfield_background_material = 2130837572;
			
			public const int abc_switch_thumb_material = 2130837573;
			
			public const int abc_switch_track_mtrl_alpha = 2130837574;
			
			public const int abc_tab_indicator_material = 2130837575;
			
			public const int abc_tab_indicator_mtrl_alpha = 2130837576;
			
			public const int abc_text_cursor_material = 2130837577;
			
			public const int abc_text_select_handle_left_mtrl_dark = 2130837578;
			
			public const int abc_text_select_handle_left_mtrl_light = 2130837579;
			
			public const int abc_text_select_handle_middle_mtrl_dark = 2130837580;
			
			public const int abc_text_select_handle_middle_mtrl_light = 2130837581;
			
			public const int abc_text_select_handle_right_mtrl_dark = 2130837582;
			
			public const int abc_text_select_handle_right_mtrl_light = 2130837583;
			
			public const int abc_textfield_activated_mtrl_alpha = 2130837584;
			
			public const int abc_textfield_default_mtrl_alpha = 2130837585;
			
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837586;
			
			public const int abc_textfield_search_default_mtrl_alpha = 2130837587;
			
			public const int abc_textfield_search_material = 2130837588;
			
			public const int abc_vector_test = 2130837589;
			
			public const int alb_icon_dst = 2130837590;
			
			public const int alb_map_mark = 2130837591;
			
			public const int alb_map_select = 2130837592;
			
			public const int avd_hide_password = 2130837593;
			
			public const int avd_hide_password_1 = 2130838791;
			
			public const int avd_hide_password_2 = 2130838792;
			
			public const int avd_hide_password_3 = 2130838793;
			
			public const int avd_show_password = 2130837594;
			
			public const int avd_show_password_1 = 2130838794;
			
			public const int avd_show_password_2 = 2130838795;
			
			public const int avd_show_password_3 = 2130838796;
			
			public const int BlackThumb = 2130837595;
			
			public const int btn_checkbox_checked_mtrl = 2130837596;
			
			public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2130837597;
			
			public const int btn_checkbox_unchecked_mtrl = 2130837598;
			
			public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2130837599;
			
			public const int btn_radio_off_mtrl = 2130837600;
			
			public const int btn_radio_off_to_on_mtrl_animation = 2130837601;
			
			public const int btn_radio_on_mtrl = 2130837602;
			
			public const int btn_radio_on_to_off_mtrl_animation = 2130837603;
			
			public const int cmn_arrow_guide_back = 2130837604;
			
			public const int cmn_arrow_guide_prev = 2130837605;
			
			public const int cmn_barbutton_back = 2130837606;
			
			public const int cmn_barbutton_exchange = 2130837607;
			
			public const int cmn_barbutton_list = 2130837608;
			
			public const int cmn_barbutton_setting = 2130837609;
			
			public const int cmn_btn_close = 2130837610;
			
			public const int cmn_btn_swich = 2130837611;
			
			public const int cmn_button_backward_1 = 2130837612;
			
			public const int cmn_button_backward_2 = 2130837613;
			
			public const int cmn_button_backward_3 = 2130837614;
			
			public const int cmn_button_exchange_time = 2130837615;
			
			public const int cmn_button_forward_1 = 2130837616;
			
			public const int cmn_button_forward_2 = 2130837617;
			
			public const int cmn_button_forward_3 = 2130837618;
			
			public const int cmn_button_icon_send_watch = 2130837619;
			
			public const int cmn_cell_check = 2130837620;
			
			public const int cmn_cell_disclosure_indicator = 2130837621;
			
			public const int cmn_cell_disclosure_indicator_gray = 2130837622;
			
			public const int cmn_cell_disclosure_indicator_mini = 2130837623;
			
			public const int cmn_cell_disclosure_indicator_white = 2130837624;
			
			public const int cmn_cell_icon_add_watch = 2130837625;
			
			public const int cmn_cell_icon_reload = 2130837626;
			
			public const int cmn_cell_icon_sound = 2130837627;
			
			public const int cmn_cell_icon_sound_off = 2130837628;
			
			public const int cmn_cell_icon_watch = 2130837629;
			
			public const int cmn_cell_icon_watch_connected = 2130837630;
			
			public const int cmn_cell_icon_watch_connectedanime = 2130837631;
			
			public const int cmn_cell_icon_watch_noconnected = 2130837632;
			
			public const int cmn_edifice_nomap_bg = 2130837633;
			
			public const int cmn_edifice_title_logo_pop = 2130837634;
			
			public const int cmn_figure_attention_connect = 2130837635;
			
			public const int cmn_figure_attention_disconnect = 2130837636;
			
			public const int cmn_figure_bluetooth = 2130837637;
			
			public const int cmn_figure_disconnect = 2130837638;
			
			public const int cmn_figure_help_appicon = 2130837639;
			
			public const int cmn_figure_help_appicon_watch = 2130837640;
			
			public const int cmn_figure_help_appicon_watch_link = 2130837641;
			
			public const int cmn_figure_help_bat = 2130837642;
			
			public const int cmn_figure_help_mapicon = 2130837643;
			
			public const int cmn_figure_help_smartphone = 2130837644;
			
			public const int cmn_figure_help_smartphone_watch_link = 2130837645;
			
			public const int cmn_figure_loading_connect = 2130837646;
			
			public const int cmn_figure_loading_connect_anime = 2130837647;
			
			public const int cmn_figure_loading_connect_fix = 2130837648;
			
			public const int cmn_figure_logo_connect = 2130837649;
			
			public const int cmn_figure_map_mark = 2130837650;
			
			public const int cmn_figure_map_select = 2130837651;
			
			public const int cmn_figure_map_select_china = 2130837652;
			
			public const int cmn_figure_progressbar = 2130837653;
			
			public const int cmn_figure_selectwatch = 2130837654;
			
			public const int cmn_gdpr_alert = 2130837655;
			
			public const int cmn_gdpr_check = 2130837656;
			
			public const int cmn_gdpr_checkbox = 2130837657;
			
			public const int cmn_icon_battery_0 = 2130837658;
			
			public const int cmn_icon_battery_1 = 2130837659;
			
			public const int cmn_icon_battery_2 = 2130837660;
			
			public const int cmn_icon_battery_3 = 2130837661;
			
			public const int cmn_icon_battery_4 = 2130837662;
			
			public const int cmn_icon_battery_5 = 2130837663;
			
			public const int cmn_icon_battery_6 = 2130837664;
			
			public const int cmn_icon_bluetooth = 2130837665;
			
			public const int cmn_icon_cell_favorite = 2130837666;
			
			public const int cmn_icon_cell_favorite_selected = 2130837667;
			
			public const int cmn_icon_close_demo = 2130837668;
			
			public const int cmn_icon_close_search = 2130837669;
			
			public const int cmn_icon_cwp = 2130837670;
			
			public const int cmn_icon_dst = 2130837671;
			
			public const int cmn_icon_dst_china = 2130837672;
			
			public const int cmn_icon_search = 2130837673;
			
			public const int cmn_icon_step_arrow = 2130837674;
			
			public const int cmn_icon_utility_nodata = 2130837675;
			
			public const int cmn_key_123 = 2130837676;
			
			public const int cmn_key_22 = 2130837677;
			
			public const int cmn_key_27 = 2130837678;
			
			public const int cmn_key_60 = 2130837679;
			
			public const int cmn_key_a1 = 2130837680;
			
			public const int cmn_key_a2 = 2130837681;
			
			public const int cmn_key_aa1 = 2130837682;
			
			public const int cmn_key_aa2 = 2130837683;
			
			public const int cmn_key_abc = 2130837684;
			
			public const int cmn_key_delete_icon = 2130837685;
			
			public const int cmn_key_done = 2130837686;
			
			public const int cmn_key_kanryo = 2130837687;
			
			public const int cmn_key_komoji = 2130837688;
			
			public const int cmn_key_next_icon = 2130837689;
			
			public const int cmn_key_sharp1 = 2130837690;
			
			public const int cmn_key_sharp2 = 2130837691;
			
			public const int cmn_key_wa = 2130837692;
			
			public const int cmn_key_yen = 2130837693;
			
			public const int cmn_list_delete_btn = 2130837694;
			
			public const int cmn_list_select_btn = 2130837695;
			
			public const int cmn_logo = 2130837696;
			
			public const int cmn_logo_00000 = 2130837697;
			
			public const int cmn_logo_00001 = 2130837698;
			
			public const int cmn_logo_00002 = 2130837699;
			
			public const int cmn_logo_00003 = 2130837700;
			
			public const int cmn_logo_00004 = 2130837701;
			
			public const int cmn_logo_00005 = 2130837702;
			
			public const int cmn_logo_00006 = 2130837703;
			
			public const int cmn_logo_00007 = 2130837704;
			
			public const int cmn_logo_00008 = 2130837705;
			
			public const int cmn_logo_00009 = 2130837706;
			
			public const int cmn_logo_00010 = 2130837707;
			
			public const int cmn_logo_00011 = 2130837708;
			
			public const int cmn_logo_00012 = 2130837709;
			
			public const int cmn_logo_00013 = 2130837710;
			
			public const int cmn_logo_00014 = 2130837711;
			
			public const int cmn_logo_00015 = 2130837712;
			
			public const int cmn_logo_dordario = 2130837713;
			
			public const int cmn_pbar = 2130837714;
			
			public const int cmn_pbar_00000 = 2130837715;
			
			public const int cmn_pbar_00001 = 2130837716;
			
			public const int cmn_pbar_00002 = 2130837717;
			
			public const int cmn_pbar_00003 = 2130837718;
			
			public const int cmn_pbar_00004 = 2130837719;
			
			public const int cmn_pbar_00005 = 2130837720;
			
			public const int cmn_selectbox_icon = 2130837721;
			
			public const int cmn_sound_delete_btn = 2130837722;
			
			public const int cmn_splash = 2130837723;
			
			public const int cmn_timebase_hometime = 2130837724;
			
			public const int cmn_timebase_worldtime = 2130837725;
			
			public const int cmn_zure_btn1 = 2130837726;
			
			public const int cmn_zure_btn10 = 2130837727;
			
			public const int cmn_zure_btn2 = 2130837728;
			
			public const int cmn_zure_btn3 = 2130837729;
			
			public const int cmn_zure_btn4 = 2130837730;
			
			public const int cmn_zure_btn5 = 2130837731;
			
			public const int cmn_zure_btn6 = 2130837732;
			
			public const int cmn_zure_btn7 = 2130837733;
			
			public const int cmn_zure_btn8 = 2130837734;
			
			public const int cmn_zure_btn9 = 2130837735;
			
			public const int common_full_open_on_phone = 2130837736;
			
			public const int common_google_signin_btn_icon_dark = 2130837737;
			
			public const int common_google_signin_btn_icon_dark_focused = 2130837738;
			
			public const int common_google_signin_btn_icon_dark_normal = 2130837739;
			
			public const int common_google_signin_btn_icon_dark_normal_background = 2130837740;
			
			public const int common_google_signin_btn_icon_disabled = 2130837741;
			
			public const int common_google_signin_btn_icon_light = 2130837742;
			
			public const int common_google_signin_btn_icon_light_focused = 2130837743;
			
			public const int common_google_signin_btn_icon_light_normal = 2130837744;
			
			public const int common_google_signin_btn_icon_light_normal_background = 2130837745;
			
			public const int common_google_signin_btn_text_dark = 2130837746;
			
			public const int common_google_signin_btn_text_dark_focused = 2130837747;
			
			public const int common_google_signin_btn_text_dark_normal = 2130837748;
			
			public const int common_google_signin_btn_text_dark_normal_background = 2130837749;
			
			public const int common_google_signin_btn_text_disabled = 2130837750;
			
			public const int common_google_signin_btn_text_light = 2130837751;
			
			public const int common_google_signin_btn_text_light_focused = 2130837752;
			
			public const int common_google_signin_btn_text_light_normal = 2130837753;
			
			public const int common_google_signin_btn_text_light_normal_background = 2130837754;
			
			public const int design_bottom_navigation_item_background = 2130837755;
			
			public const int design_fab_background = 2130837756;
			
			public const int design_ic_visibility = 2130837757;
			
			public const int design_ic_visibility_off = 2130837758;
			
			public const int design_password_eye = 2130837759;
			
			public const int design_snackbar_background = 2130837760;
			
			public const int flag_afghanistan = 2130837761;
			
			public const int flag_algeria = 2130837762;
			
			public const int flag_american_samoa = 2130837763;
			
			public const int flag_angola = 2130837764;
			
			public const int flag_antigua_and_barbuda = 2130837765;
			
			public const int flag_argentina = 2130837766;
			
			public const int flag_armenia = 2130837767;
			
			public const int flag_australia = 2130837768;
			
			public const int flag_austria = 2130837769;
			
			public const int flag_azerbaijan = 2130837770;
			
			public const int flag_bahrain = 2130837771;
			
			public const int flag_bangladesh = 2130837772;
			
			public const int flag_barbados = 2130837773;
			
			public const int flag_belarus = 2130837774;
			
			public const int flag_belgium = 2130837775;
			
			public const int flag_belize = 2130837776;
			
			public const int flag_bolivia = 2130837777;
			
			public const int flag_botswana = 2130837778;
			
			public const int flag_brazil = 2130837779;
			
			public const int flag_bulgaria = 2130837780;
			
			public const int flag_burkina_faso = 2130837781;
			
			public const int flag_cambodia = 2130837782;
			
			public const int flag_cameroon = 2130837783;
			
			public const int flag_canada = 2130837784;
			
			public const int flag_cape_verde = 2130837785;
			
			public const int flag_central_african_republic = 2130837786;
			
			public const int flag_chad = 2130837787;
			
			public const int flag_chile = 2130837788;
			
			public const int flag_china = 2130837789;
			
			public const int flag_colombia = 2130837790;
			
			public const int flag_costa_rica = 2130837791;
			
			public const int flag_cote_d_ivoire = 2130837792;
			
			public const int flag_croatia = 2130837793;
			
			public const int flag_cuba = 2130837794;
			
			public const int flag_czech = 2130837795;
			
			public const int flag_d_r__congo = 2130837796;
			
			public const int flag_denmark = 2130837797;
			
			public const int flag_djibouti = 2130837798;
			
			public const int flag_dominican = 2130837799;
			
			public const int flag_ecuador = 2130837800;
			
			public const int flag_egypt = 2130837801;
			
			public const int flag_el_salvador = 2130837802;
			
			public const int flag_equaorial_guinea = 2130837803;
			
			public const int flag_eritrea = 2130837804;
			
			public const int flag_estonia = 2130837805;
			
			public const int flag_ethiopia = 2130837806;
			
			public const int flag_fiji = 2130837807;
			
			public const int flag_finland = 2130837808;
			
			public const int flag_france = 2130837809;
			
			public const int flag_french_guiana = 2130837810;
			
			public const int flag_french_polynesia = 2130837811;
			
			public const int flag_georgia = 2130837812;
			
			public const int flag_germany = 2130837813;
			
			public const int flag_ghana = 2130837814;
			
			public const int flag_greece = 2130837815;
			
			public const int flag_greenland = 2130837816;
			
			public const int flag_guadeloupe = 2130837817;
			
			public const int flag_guatemala = 2130837818;
			
			public const int flag_guinea = 2130837819;
			
			public const int flag_guinea_bissau = 2130837820;
			
			public const int flag_guyana = 2130837821;
			
			public const int flag_haiti = 2130837822;
			
			public const int flag_honduras = 2130837823;
			
			public const int flag_hong_kong = 2130837824;
			
			public const int flag_hungary = 2130837825;
			
			public const int flag_iceland = 2130837826;
			
			public const int flag_india = 2130837827;
			
			public const int flag_indonesia = 2130837828;
			
			public const int flag_iran = 2130837829;
			
			public const int flag_iraq = 2130837830;
			
			public const int flag_ireland = 2130837831;
			
			public const int flag_italy = 2130837832;
			
			public const int flag_jamaica = 2130837833;
			
			public const int flag_japan = 2130837834;
			
			public const int flag_jordan = 2130837835;
			
			public const int flag_kazakhstan = 2130837836;
			
			public const int flag_kenya = 2130837837;
			
			public const int flag_kiribati = 2130837838;
			
			public const int flag_kuwait = 2130837839;
			
			public const int flag_kyegyzstan = 2130837840;
			
			public const int flag_latvia = 2130837841;
			
			public const int flag_lebanon = 2130837842;
			
			public const int flag_liberia = 2130837843;
			
			public const int flag_libya = 2130837844;
			
			public const int flag_liechtenstein = 2130837845;
			
			public const int flag_lithuania = 2130837846;
			
			public const int flag_luxembourg = 2130837847;
			
			public const int flag_macedonia = 2130837848;
			
			public const int flag_madagascar = 2130837849;
			
			public const int flag_malaysia = 2130837850;
			
			public const int flag_maldives = 2130837851;
			
			public const int flag_mali = 2130837852;
			
			public const int flag_malta = 2130837853;
			
			public const int flag_martinique = 2130837854;
			
			public const int flag_mauritania = 2130837855;
			
			public const int flag_mauritius = 2130837856;
			
			public const int flag_mexico = 2130837857;
			
			public const int flag_moldova = 2130837858;
			
			public const int flag_monaco = 2130837859;
			
			public const int flag_mongolia = 2130837860;
			
			public const int flag_montenegro = 2130837861;
			
			public const int flag_morocco = 2130837862;
			
			public const int flag_mozambique = 2130837863;
			
			public const int flag_myanmar = 2130837864;
			
			public const int flag_nepal = 2130837865;
			
			public const int flag_netherlands = 2130837866;
			
			public const int flag_new_caledonia = 2130837867;
			
			public const int flag_new_zealand = 2130837868;
			
			public const int flag_nicaragua = 2130837869;
			
			public const int flag_niger = 2130837870;
			
			public const int flag_nigeria = 2130837871;
			
			public const int flag_north_korea = 2130837872;
			
			public const int flag_norway = 2130837873;
			
			public const int flag_oman = 2130837874;
			
			public const int flag_pakistan = 2130837875;
			
			public const int flag_panama = 2130837876;
			
			public const int flag_paraguay = 2130837877;
			
			public const int flag_peru = 2130837878;
			
			public const int flag_philippines = 2130837879;
			
			public const int flag_poland = 2130837880;
			
			public const int flag_portugal = 2130837881;
			
			public const int flag_puerto_rico = 2130837882;
			
			public const int flag_qatar = 2130837883;
			
			public const int flag_romania = 2130837884;
			
			public const int flag_russia = 2130837885;
			
			public const int flag_san_marino = 2130837886;
			
			public const int flag_saudi_arabia = 2130837887;
			
			public const int flag_scotland = 2130837888;
			
			public const int flag_senegal = 2130837889;
			
			public const int flag_serbia = 2130837890;
			
			public const int flag_seychelles = 2130837891;
			
			public const int flag_sierra_leone = 2130837892;
			
			public const int flag_singapore = 2130837893;
			
			public const int flag_slovakia = 2130837894;
			
			public const int flag_slovenia = 2130837895;
			
			public const int flag_somalia = 2130837896;
			
			public const int flag_south_africa = 2130837897;
			
			public const int flag_south_georgia = 2130837898;
			
			public const int flag_south_korea = 2130837899;
			
			public const int flag_spain = 2130837900;
			
			public const int flag_sri_lanka = 2130837901;
			
			public const int flag_sudan = 2130837902;
			
			public const int flag_suriname = 2130837903;
			
			public const int flag_sweden = 2130837904;
			
			public const int flag_switzerland = 2130837905;
			
			public const int flag_syria = 2130837906;
			
			public const int flag_taiwan = 2130837907;
			
			public const int flag_tajikistan = 2130837908;
			
			public const int flag_tanzania = 2130837909;
			
			public const int flag_thailand = 2130837910;
			
			public const int flag_tonga = 2130837911;
			
			public const int flag_tunisia = 2130837912;
			
			public const int flag_turkey = 2130837913;
			
			public const int flag_turkmenistan = 2130837914;
			
			public const int flag_uganda = 2130837915;
			
			public const int flag_uk = 2130837916;
			
			public const int flag_ukraine = 2130837917;
			
			public const int flag_united_arab_emirates = 2130837918;
			
			public const int flag_united_states = 2130837919;
			
			public const int flag_uruguay = 2130837920;
			
			public const int flag_us_virgin_islands = 2130837921;
			
			public const int flag_uzbekistan = 2130837922;
			
			public const int flag_venezuela = 2130837923;
			
			public const int flag_vietnam = 2130837924;
			
			public const int flag_wales = 2130837925;
			
			public const int flag_yemen = 2130837926;
			
			public const int flag_zambia = 2130837927;
			
			public const int flag_zimbabwe = 2130837928;
			
			public const int googleg_disabled_color_18 = 2130837929;
			
			public const int googleg_standard_color_18 = 2130837930;
			
			public const int GradationLine = 2130837931;
			
			public const int ic_audiotrack_dark = 2130837932;
			
			public const int ic_audiotrack_light = 2130837933;
			
			public const int ic_checked_checkbox = 2130837934;
			
			public const int ic_dialog_close_dark = 2130837935;
			
			public const int ic_dialog_close_light = 2130837936;
			
			public const int ic_group_collapse_00 = 2130837937;
			
			public const int ic_group_collapse_01 = 2130837938;
			
			public const int ic_group_collapse_02 = 2130837939;
			
			public const int ic_group_collapse_03 = 2130837940;
			
			public const int ic_group_collapse_04 = 2130837941;
			
			public const int ic_group_collapse_05 = 2130837942;
			
			public const int ic_group_collapse_06 = 2130837943;
			
			public const int ic_group_collapse_07 = 2130837944;
			
			public const int ic_group_collapse_08 = 2130837945;
			
			public const int ic_group_collapse_09 = 2130837946;
			
			public const int ic_group_collapse_10 = 2130837947;
			
			public const int ic_group_collapse_11 = 2130837948;
			
			public const int ic_group_collapse_12 = 2130837949;
			
			public const int ic_group_collapse_13 = 2130837950;
			
			public const int ic_group_collapse_14 = 2130837951;
			
			public const int ic_group_collapse_15 = 2130837952;
			
			public const int ic_group_expand_00 = 2130837953;
			
			public const int ic_group_expand_01 = 2130837954;
			
			public const int ic_group_expand_02 = 2130837955;
			
			public const int ic_group_expand_03 = 2130837956;
			
			public const int ic_group_expand_04 = 2130837957;
			
			public const int ic_group_expand_05 = 2130837958;
			
			public const int ic_group_expand_06 = 2130837959;
			
			public const int ic_group_expand_07 = 2130837960;
			
			public const int ic_group_expand_08 = 2130837961;
			
			public const int ic_group_expand_09 = 2130837962;
			
			public const int ic_group_expand_10 = 2130837963;
			
			public const int ic_group_expand_11 = 2130837964;
			
			public const int ic_group_expand_12 = 2130837965;
			
			public const int ic_group_expand_13 = 2130837966;
			
			public const int ic_group_expand_14 = 2130837967;
			
			public const int ic_group_expand_15 = 2130837968;
			
			public const int ic_media_pause_dark = 2130837969;
			
			public const int ic_media_pause_light = 2130837970;
			
			public const int ic_media_play_dark = 2130837971;
			
			public const int ic_media_play_light = 2130837972;
			
			public const int ic_media_stop_dark = 2130837973;
			
			public const int ic_media_stop_light = 2130837974;
			
			public const int ic_mr_button_connected_00_dark = 2130837975;
			
			public const int ic_mr_button_connected_00_light = 2130837976;
			
			public const int ic_mr_button_connected_01_dark = 2130837977;
			
			public const int ic_mr_button_connected_01_light = 2130837978;
			
			public const int ic_mr_button_connected_02_dark = 2130837979;
			
			public const int ic_mr_button_connected_02_light = 2130837980;
			
			public const int ic_mr_button_connected_03_dark = 2130837981;
			
			public const int ic_mr_button_connected_03_light = 2130837982;
			
			public const int ic_mr_button_connected_04_dark = 2130837983;
			
			public const int ic_mr_button_connected_04_light = 2130837984;
			
			public const int ic_mr_button_connected_05_dark = 2130837985;
			
			public const int ic_mr_button_connected_05_light = 2130837986;
			
			public const int ic_mr_button_connected_06_dark = 2130837987;
			
			public const int ic_mr_button_connected_06_light = 2130837988;
			
			public const int ic_mr_button_connected_07_dark = 2130837989;
			
			public const int ic_mr_button_connected_07_light = 2130837990;
			
			public const int ic_mr_button_connected_08_dark = 2130837991;
			
			public const int ic_mr_button_connected_08_light = 2130837992;
			
			public const int ic_mr_button_connected_09_dark = 2130837993;
			
			public const int ic_mr_button_connected_09_light = 2130837994;
			
			public const int ic_mr_button_connected_10_dark = 2130837995;
			
			public const int ic_mr_button_connected_10_light = 2130837996;
			
			public const int ic_mr_button_connected_11_dark = 2130837997;
			
			public const int ic_mr_button_connected_11_light = 2130837998;
			
			public const int ic_mr_button_connected_12_dark = 2130837999;
			
			public const int ic_mr_button_connected_12_light = 2130838000;
			
			public const int ic_mr_button_connected_13_dark = 2130838001;
			
			public const int ic_mr_button_connected_13_light = 2130838002;
			
			public const int ic_mr_button_connected_14_dark = 2130838003;
			
			public const int ic_mr_button_connected_14_light = 2130838004;
			
			public const int ic_mr_button_connected_15_dark = 2130838005;
			
			public const int ic_mr_button_connected_15_light = 2130838006;
			
			public const int ic_mr_button_connected_16_dark = 2130838007;
			
			public const int ic_mr_button_connected_16_light = 2130838008;
			
			public const int ic_mr_button_connected_17_dark = 2130838009;
			
			public const int ic_mr_button_connected_17_light = 2130838010;
			
			public const int ic_mr_button_connected_18_dark = 2130838011;
			
			public const int ic_mr_button_connected_18_light = 2130838012;
			
			public const int ic_mr_button_connected_19_dark = 2130838013;
			
			public const int ic_mr_button_connected_19_light = 2130838014;
			
			public const int ic_mr_button_connected_20_dark = 2130838015;
			
			public const int ic_mr_button_connected_20_light = 2130838016;
			
			public const int ic_mr_button_connected_21_dark = 2130838017;
			
			public const int ic_mr_button_connected_21_light = 2130838018;
			
			public const int ic_mr_button_connected_22_dark = 2130838019;
			
			public const int ic_mr_button_connected_22_light = 2130838020;
			
			public const int ic_mr_button_connected_23_dark = 2130838021;
			
			public const int ic_mr_button_connected_23_light = 2130838022;
			
			public const int ic_mr_button_connected_24_dark = 2130838023;
			
			public const int ic_mr_button_connected_24_light = 2130838024;
			
			public const int ic_mr_button_connected_25_dark = 2130838025;
			
			public const int ic_mr_button_connected_25_light = 2130838026;
			
			public const int ic_mr_button_connected_26_dark = 2130838027;
			
			public const int ic_mr_button_connected_26_light = 2130838028;
			
			public const int ic_mr_button_connected_27_dark = 2130838029;
			
			public const int ic_mr_button_connected_27_light = 2130838030;
			
			public const int ic_mr_button_connected_28_dark = 2130838031;
			
			public const int ic_mr_button_connected_28_light = 2130838032;
			
			public const int ic_mr_button_connected_29_dark = 2130838033;
			
			public const int ic_mr_button_connected_29_light = 2130838034;
			
			public const int ic_mr_button_connected_30_dark = 2130838035;
			
			public const int ic_mr_button_connected_30_light = 2130838036;
			
			public const int ic_mr_button_connecting_00_dark = 2130838037;
			
			public const int ic_mr_button_connecting_00_light = 2130838038;
			
			public const int ic_mr_button_connecting_01_dark = 2130838039;
			
			public const int ic_mr_button_connecting_01_light = 2130838040;
			
			public const int ic_mr_button_connecting_02_dark = 2130838041;
			
			public const int ic_mr_button_connecting_02_light = 2130838042;
			
			public const int ic_mr_button_connecting_03_dark = 2130838043;
			
			public const int ic_mr_button_connecting_03_light = 2130838044;
			
			public const int ic_mr_button_connecting_04_dark = 2130838045;
			
			public const int ic_mr_button_connecting_04_light = 2130838046;
			
			public const int ic_mr_button_connecting_05_dark = 2130838047;
			
			public const int ic_mr_button_connecting_05_light = 2130838048;
			
			public const int ic_mr_button_connecting_06_dark = 2130838049;
			
			public const int ic_mr_button_connecting_06_light = 2130838050;
			
			public const int ic_mr_button_connecting_07_dark = 2130838051;
			
			public const int ic_mr_button_connecting_07_light = 2130838052;
			
			public const int ic_mr_button_connecting_08_dark = 2130838053;
			
			public const int ic_mr_button_connecting_08_light = 2130838054;
			
			public const int ic_mr_button_connecting_09_dark = 2130838055;
			
			public const int ic_mr_button_connecting_09_light = 2130838056;
			
			public const int ic_mr_button_connecting_10_dark = 2130838057;
			
			public const int ic_mr_button_connecting_10_light = 2130838058;
			
			public const int ic_mr_button_connecting_11_dark = 2130838059;
			
			public const int ic_mr_button_connecting_11_light = 2130838060;
			
			public const int ic_mr_button_connecting_12_dark = 2130838061;
			
			public const int ic_mr_button_connecting_12_light = 2130838062;
			
			public const int ic_mr_button_connecting_13_dark = 2130838063;
			
			public const int ic_mr_button_connecting_13_light = 2130838064;
			
			public const int ic_mr_button_connecting_14_dark = 2130838065;
			
			public const int ic_mr_button_connecting_14_light = 2130838066;
			
			public const int ic_mr_button_connecting_15_dark = 2130838067;
			
			public const int ic_mr_button_connecting_15_light = 2130838068;
			
			public const int ic_mr_button_connecting_16_dark = 2130838069;
			
			public const int ic_mr_button_connecting_16_light = 2130838070;
			
			public const int ic_mr_button_connecting_17_dark = 2130838071;
			
			public const int ic_mr_button_connecting_17_light = 2130838072;
			
			public const int ic_mr_button_connecting_18_dark = 2130838073;
			
			public const int ic_mr_button_connecting_18_light = 2130838074;
			
			public const int ic_mr_button_connecting_19_dark = 2130838075;
			
			public const int ic_mr_button_connecting_19_light = 2130838076;
			
			public const int ic_mr_button_connecting_20_dark = 2130838077;
			
			public const int ic_mr_button_connecting_20_light = 2130838078;
			
			public const int ic_mr_button_connecting_21_dark = 2130838079;
			
			public const int ic_mr_button_connecting_21_light = 2130838080;
			
			public const int ic_mr_button_connecting_22_dark = 2130838081;
			
			public const int ic_mr_button_connecting_22_light = 2130838082;
			
			public const int ic_mr_button_connecting_23_dark = 2130838083;
			
			public const int ic_mr_button_connecting_23_light = 2130838084;
			
			public const int ic_mr_button_connecting_24_dark = 2130838085;
			
			public const int ic_mr_button_connecting_24_light = 2130838086;
			
			public const int ic_mr_button_connecting_25_dark = 2130838087;
			
			public const int ic_mr_button_connecting_25_light = 2130838088;
			
			public const int ic_mr_button_connecting_26_dark = 2130838089;
			
			public const int ic_mr_button_connecting_26_light = 2130838090;
			
			public const int ic_mr_button_connecting_27_dark = 2130838091;
			
			public const int ic_mr_button_connecting_27_light = 2130838092;
			
			public const int ic_mr_button_connecting_28_dark = 2130838093;
			
			public const int ic_mr_button_connecting_28_light = 2130838094;
			
			public const int ic_mr_button_connecting_29_dark = 2130838095;
			
			public const int ic_mr_button_connecting_29_light = 2130838096;
			
			public const int ic_mr_button_connecting_30_dark = 2130838097;
			
			public const int ic_mr_button_connecting_30_light = 2130838098;
			
			public const int ic_mr_button_disabled_dark = 2130838099;
			
			public const int ic_mr_button_disabled_light = 2130838100;
			
			public const int ic_mr_button_disconnected_dark = 2130838101;
			
			public const int ic_mr_button_disconnected_light = 2130838102;
			
			public const int ic_mr_button_grey = 2130838103;
			
			public const int ic_mtrl_chip_checked_black = 2130838104;
			
			public const int ic_mtrl_chip_checked_circle = 2130838105;
			
			public const int ic_mtrl_chip_close_circle = 2130838106;
			
			public const int ic_unchecked_checkbox = 2130838107;
			
			public const int ic_vol_mute = 2130838108;
			
			public const int ic_vol_type_speaker_dark = 2130838109;
			
			public const int ic_vol_type_speaker_group_dark = 2130838110;
			
			public const int ic_vol_type_speaker_group_light = 2130838111;
			
			public const int ic_vol_type_speaker_light = 2130838112;
			
			public const int ic_vol_type_tv_dark = 2130838113;
			
			public const int ic_vol_type_tv_light = 2130838114;
			
			public const int ic_vol_unmute = 2130838115;
			
			public const int icon = 2130838116;
			
			public const int launchericon = 2130838117;
			
			public const int mr_button_connected_dark = 2130838118;
			
			public const int mr_button_connected_light = 2130838119;
			
			public const int mr_button_connecting_dark = 2130838120;
			
			public const int mr_button_connecting_light = 2130838121;
			
			public const int mr_button_dark = 2130838122;
			
			public const int mr_button_dark_static = 2130838123;
			
			public const int mr_button_light = 2130838124;
			
			public const int mr_button_light_static = 2130838125;
			
			public const int mr_cast_checkbox = 2130838126;
			
			public const int mr_cast_group_seekbar_track = 2130838127;
			
			public const int mr_cast_mute_button = 2130838128;
			
			public const int mr_cast_route_seekbar_track = 2130838129;
			
			public const int mr_cast_stop = 2130838130;
			
			public const int mr_cast_thumb = 2130838131;
			
			public const int mr_dialog_close_dark = 2130838132;
			
			public const int mr_dialog_close_light = 2130838133;
			
			public const int mr_dialog_material_background_dark = 2130838134;
			
			public const int mr_dialog_material_background_light = 2130838135;
			
			public const int mr_group_collapse = 2130838136;
			
			public const int mr_group_expand = 2130838137;
			
			public const int mr_media_pause_dark = 2130838138;
			
			public const int mr_media_pause_light = 2130838139;
			
			public const int mr_media_play_dark = 2130838140;
			
			public const int mr_media_play_light = 2130838141;
			
			public const int mr_media_stop_dark = 2130838142;
			
			public const int mr_media_stop_light = 2130838143;
			
			public const int mr_vol_type_audiotrack_dark = 2130838144;
			
			public const int mr_vol_type_audiotrack_light = 2130838145;
			
			public const int mtrl_snackbar_background = 2130838146;
			
			public const int mtrl_tabs_default_indicator = 2130838147;
			
			public const int navigation_empty_icon = 2130838148;
			
			public const int notification_action_background = 2130838149;
			
			public const int notification_bg = 2130838150;
			
			public const int notification_bg_low = 2130838151;
			
			public const int notification_bg_low_normal = 2130838152;
			
			public const int notification_bg_low_pressed = 2130838153;
			
			public const int notification_bg_normal = 2130838154;
			
			public const int notification_bg_normal_pressed = 2130838155;
			
			public const int notification_icon_background = 2130838156;
			
			public const int notification_template_icon_bg = 2130838789;
			
			public const int notification_template_icon_low_bg = 2130838790;
			
			public const int notification_tile_bg = 2130838157;
			
			public const int notify_panel_notification_icon_bg = 2130838158;
			
			public const int qx_md1_basic_bg = 2130838159;
			
			public const int qx_md1_bg = 2130838160;
			
			public const int qx_md1_btn_logimport = 2130838161;
			
			public const int qx_md1_dialogimage = 2130838162;
			
			public const int qx_md1_diff_base = 2130838163;
			
			public const int qx_md1_diff_base_blue = 2130838164;
			
			public const int qx_md1_diff_base_green = 2130838165;
			
			public const int qx_md1_face_fr = 2130838166;
			
			public const int qx_md1_face_fr_blue = 2130838167;
			
			public const int qx_md1_face_mo = 2130838168;
			
			public const int qx_md1_face_mo_blue = 2130838169;
			
			public const int qx_md1_face_sa = 2130838170;
			
			public const int qx_md1_face_sa_blue = 2130838171;
			
			public const int qx_md1_face_su = 2130838172;
			
			public const int qx_md1_face_su_blue = 2130838173;
			
			public const int qx_md1_face_th = 2130838174;
			
			public const int qx_md1_face_th_blue = 2130838175;
			
			public const int qx_md1_face_tu = 2130838176;
			
			public const int qx_md1_face_tu_blue = 2130838177;
			
			public const int qx_md1_face_we = 2130838178;
			
			public const int qx_md1_face_we_blue = 2130838179;
			
			public const int qx_md1_face_wt_00_blue = 2130838180;
			
			public const int qx_md1_face_wt_01_blue = 2130838181;
			
			public const int qx_md1_face_wt_02_blue = 2130838182;
			
			public const int qx_md1_face_wt_03_blue = 2130838183;
			
			public const int qx_md1_face_wt_04_blue = 2130838184;
			
			public const int qx_md1_face_wt_05_blue = 2130838185;
			
			public const int qx_md1_face_wt_06_blue = 2130838186;
			
			public const int qx_md1_face_wt_07_blue = 2130838187;
			
			public const int qx_md1_face_wt_08_blue = 2130838188;
			
			public const int qx_md1_face_wt_09_blue = 2130838189;
			
			public const int qx_md1_face_wt_colon_blue = 2130838190;
			
			public const int qx_md1_figure_distanceset = 2130838191;
			
			public const int qx_md1_figure_modeset_fl = 2130838192;
			
			public const int qx_md1_figure_modeset_ll = 2130838193;
			
			public const int qx_md1_figure_modeset_tt = 2130838194;
			
			public const int qx_md1_guide_arrow = 2130838195;
			
			public const int qx_md1_guide_cate_al = 2130838196;
			
			public const int qx_md1_guide_cate_jikoku = 2130838197;
			
			public const int qx_md1_guide_cate_sw = 2130838198;
			
			public const int qx_md1_guide_cate_swdr = 2130838199;
			
			public const int qx_md1_guide_cate_tm = 2130838200;
			
			public const int qx_md1_guide_cate_wt = 2130838201;
			
			public const int qx_md1_guide_connect = 2130838202;
			
			public const int qx_md1_guide_face_al = 2130838203;
			
			public const int qx_md1_guide_face_connect = 2130838204;
			
			public const int qx_md1_guide_face_jikoku = 2130838205;
			
			public const int qx_md1_guide_face_setting = 2130838206;
			
			public const int qx_md1_guide_face_sw = 2130838207;
			
			public const int qx_md1_guide_face_swdr1 = 2130838208;
			
			public const int qx_md1_guide_face_swdr2 = 2130838209;
			
			public const int qx_md1_guide_face_timeset = 2130838210;
			
			public const int qx_md1_guide_face_tm = 2130838211;
			
			public const int qx_md1_guide_face_wt = 2130838212;
			
			public const int qx_md1_guide_setting1 = 2130838213;
			
			public const int qx_md1_guide_setting2 = 2130838214;
			
			public const int qx_md1_guide_timeset = 2130838215;
			
			public const int qx_md1_navibar_bg = 2130838216;
			
			public const int qx_md1_sw_btn_all = 2130838217;
			
			public const int qx_md1_sw_btn_alldata = 2130838218;
			
			public const int qx_md1_sw_btn_csv = 2130838219;
			
			public const int qx_md1_sw_btn_csv_demo = 2130838220;
			
			public const int qx_md1_sw_btn_splitoff = 2130838221;
			
			public const int qx_md1_sw_btn_spliton = 2130838222;
			
			public const int qx_md1_sw_btn_zoom = 2130838223;
			
			public const int qx_md1_sw_icon_bluepoint = 2130838224;
			
			public const int qx_md1_sw_icon_graypoint = 2130838225;
			
			public const int qx_md1_sw_icon_greenpoint = 2130838226;
			
			public const int qx_md1_sw_icon_target = 2130838227;
			
			public const int qx_md1_sw_icon_yellowpoint = 2130838228;
			
			public const int qx_md1_sw_listicon_fastestlap = 2130838229;
			
			public const int qx_md1_sw_slash = 2130838230;
			
			public const int qx_md1_sw_tab_fastest = 2130838231;
			
			public const int qx_md1_sw_tab_target = 2130838232;
			
			public const int qx_md1_watch_base = 2130838233;
			
			public const int qx_md1_watch_bg = 2130838234;
			
			public const int qx_md1_watch_guide_btns1 = 2130838235;
			
			public const int qx_md1_watch_guide_btns2 = 2130838236;
			
			public const int qx_md1_watch_guide_btns3 = 2130838237;
			
			public const int qx_md1_watch_guide_btns4 = 2130838238;
			
			public const int qx_md1_watch_guide_btnsr = 2130838239;
			
			public const int qx_md1_watch_hand_h = 2130838240;
			
			public const int qx_md1_watch_hand_h_blue = 2130838241;
			
			public const int qx_md1_watch_hand_h_white = 2130838242;
			
			public const int qx_md1_watch_hand_m = 2130838243;
			
			public const int qx_md1_watch_hand_m_blue = 2130838244;
			
			public const int qx_md1_watch_hand_m_white = 2130838245;
			
			public const int qx_md1_watch_hand_mode = 2130838246;
			
			public const int qx_md1_watch_hand_mode_blue = 2130838247;
			
			public const int qx_md1_watch_hand_mode_white = 2130838248;
			
			public const int qx_md1_watch_hand_s = 2130838249;
			
			public const int qx_md1_watch_hand_s_blue = 2130838250;
			
			public const int qx_md1_watch_hand_s_white = 2130838251;
			
			public const int qx_md1_watch_lcd_alm = 2130838252;
			
			public const int qx_md1_watch_lcd_alm_blue = 2130838253;
			
			public const int qx_md1_watch_lcd_base = 2130838254;
			
			public const int qx_md1_watch_lcd_base_blue = 2130838255;
			
			public const int qx_md1_watch_lcd_dot = 2130838256;
			
			public const int qx_md1_watch_lcd_dot_blue = 2130838257;
			
			public const int qx_md1_watch_lcd_dst = 2130838258;
			
			public const int qx_md1_watch_lcd_dst_blue = 2130838259;
			
			public const int qx_md1_watch_lcd_hnd = 2130838260;
			
			public const int qx_md1_watch_lcd_hnd_blue = 2130838261;
			
			public const int qx_md1_watch_lcd_lt = 2130838262;
			
			public const int qx_md1_watch_lcd_lt_blue = 2130838263;
			
			public const int qx_md1_watch_lcd_p = 2130838264;
			
			public const int qx_md1_watch_lcd_p_blue = 2130838265;
			
			public const int qx_md1_watch_lcd_rec = 2130838266;
			
			public const int qx_md1_watch_lcd_rec_blue = 2130838267;
			
			public const int qx_md1_watch_lcd_sig = 2130838268;
			
			public const int qx_md1_watch_lcd_sig_blue = 2130838269;
			
			public const int qx_md1_watch_mode_base = 2130838270;
			
			public const int qx_md1_watch_mode_blue = 2130838271;
			
			public const int qx_md1_watch_num_00 = 2130838272;
			
			public const int qx_md1_watch_num_00_blue = 2130838273;
			
			public const int qx_md1_watch_num_01 = 2130838274;
			
			public const int qx_md1_watch_num_01_blue = 2130838275;
			
			public const int qx_md1_watch_num_02 = 2130838276;
			
			public const int qx_md1_watch_num_02_blue = 2130838277;
			
			public const int qx_md1_watch_num_03 = 2130838278;
			
			public const int qx_md1_watch_num_03_blue = 2130838279;
			
			public const int qx_md1_watch_num_04 = 2130838280;
			
			public const int qx_md1_watch_num_04_blue = 2130838281;
			
			public const int qx_md1_watch_num_05 = 2130838282;
			
			public const int qx_md1_watch_num_05_blue = 2130838283;
			
			public const int qx_md1_watch_num_06 = 2130838284;
			
			public const int qx_md1_watch_num_06_blue = 2130838285;
			
			public const int qx_md1_watch_num_07 = 2130838286;
			
			public const int qx_md1_watch_num_07_blue = 2130838287;
			
			public const int qx_md1_watch_num_08 = 2130838288;
			
			public const int qx_md1_watch_num_08_blue = 2130838289;
			
			public const int qx_md1_watch_num_09 = 2130838290;
			
			public const int qx_md1_watch_num_09_blue = 2130838291;
			
			public const int qx_md1_watch_tokij = 2130838292;
			
			public const int qx_md1_watch_tokij_white = 2130838293;
			
			public const int qx_md1_zure_line = 2130838294;
			
			public const int qx_md5_dialogimage = 2130838295;
			
			public const int qx_md5_guide_base = 2130838296;
			
			public const int qx_md5_guide_face_connect = 2130838297;
			
			public const int qx_md5_guide_face_sw = 2130838298;
			
			public const int qx_md5_guide_face_targettime = 2130838299;
			
			public const int qx_md5_guide_face_wt = 2130838300;
			
			public const int qx_md5_watch_base = 2130838301;
			
			public const int qx_md5_watch_base_24 = 2130838302;
			
			public const int qx_md5_watch_base_24_white = 2130838303;
			
			public const int qx_md5_watch_base_week = 2130838304;
			
			public const int qx_md5_watch_base_week_blue = 2130838305;
			
			public const int qx_md5_watch_base_week_white = 2130838306;
			
			public const int qx_md5_watch_base_wt = 2130838307;
			
			public const int qx_md5_watch_base_wt_blue = 2130838308;
			
			public const int qx_md5_watch_base_wt_white = 2130838309;
			
			public const int qx_md5_watch_bg = 2130838310;
			
			public const int qx_md5_watch_datewheel_blue = 2130838311;
			
			public const int qx_md5_watch_datewheel_normal = 2130838312;
			
			public const int qx_md5_watch_datewheel_white = 2130838313;
			
			public const int qx_md5_watch_guide_bluetooth = 2130838314;
			
			public const int qx_md5_watch_guide_btns1 = 2130838315;
			
			public const int qx_md5_watch_guide_btns4 = 2130838316;
			
			public const int qx_md5_watch_guide_connect_rmark = 2130838317;
			
			public const int qx_md5_watch_hand_24_blue = 2130838318;
			
			public const int qx_md5_watch_hand_24_normal = 2130838319;
			
			public const int qx_md5_watch_hand_24_white = 2130838320;
			
			public const int qx_md5_watch_hand_ap_blue = 2130838321;
			
			public const int qx_md5_watch_hand_ap_normal = 2130838322;
			
			public const int qx_md5_watch_hand_ap_white = 2130838323;
			
			public const int qx_md5_watch_hand_main_h_blue = 2130838324;
			
			public const int qx_md5_watch_hand_main_h_normal = 2130838325;
			
			public const int qx_md5_watch_hand_main_h_white = 2130838326;
			
			public const int qx_md5_watch_hand_main_m_blue = 2130838327;
			
			public const int qx_md5_watch_hand_main_m_normal = 2130838328;
			
			public const int qx_md5_watch_hand_main_m_white = 2130838329;
			
			public const int qx_md5_watch_hand_main_s_blue = 2130838330;
			
			public const int qx_md5_watch_hand_main_s_normal = 2130838331;
			
			public const int qx_md5_watch_hand_main_s_white = 2130838332;
			
			public const int qx_md5_watch_hand_week_blue = 2130838333;
			
			public const int qx_md5_watch_hand_week_normal = 2130838334;
			
			public const int qx_md5_watch_hand_week_white = 2130838335;
			
			public const int qx_md5_watch_hand_wt_h_blue = 2130838336;
			
			public const int qx_md5_watch_hand_wt_h_normal = 2130838337;
			
			public const int qx_md5_watch_hand_wt_h_white = 2130838338;
			
			public const int qx_md5_watch_hand_wt_m_blue = 2130838339;
			
			public const int qx_md5_watch_hand_wt_m_normal = 2130838340;
			
			public const int qx_md5_watch_hand_wt_m_white = 2130838341;
			
			public const int qx_md5_watch_mojiban = 2130838342;
			
			public const int qx_md5_watch_mojiban_black = 2130838343;
			
			public const int qx_md5_watch_tokiji = 2130838344;
			
			public const int qx_md5_watch_tokiji_white = 2130838345;
			
			public const int qx_md5_zure_line = 2130838346;
			
			public const int qx_n900_dialogimage = 2130838347;
			
			public const int qx_n900_figure_distanceset = 2130838348;
			
			public const int qx_n900_guide_base = 2130838349;
			
			public const int qx_n900_guide_connect_connect = 2130838350;
			
			public const int qx_n900_guide_connect_setok = 2130838351;
			
			public const int qx_n900_guide_face_al = 2130838352;
			
			public const int qx_n900_guide_face_connect = 2130838353;
			
			public const int qx_n900_guide_face_sw = 2130838354;
			
			public const int qx_n900_guide_face_swdr1 = 2130838355;
			
			public const int qx_n900_guide_face_swdr2 = 2130838356;
			
			public const int qx_n900_guide_face_timemode = 2130838357;
			
			public const int qx_n900_guide_face_tm = 2130838358;
			
			public const int qx_n900_guide_face_wt = 2130838359;
			
			public const int qx_n900_watch_12window_base = 2130838360;
			
			public const int qx_n900_watch_12window_base_blue = 2130838361;
			
			public const int qx_n900_watch_12window_hnd = 2130838362;
			
			public const int qx_n900_watch_12window_hnd_blue = 2130838363;
			
			public const int qx_n900_watch_12window_lcd_3w_0 = 2130838364;
			
			public const int qx_n900_watch_12window_lcd_3w_0_blue = 2130838365;
			
			public const int qx_n900_watch_12window_lcd_3w_1 = 2130838366;
			
			public const int qx_n900_watch_12window_lcd_3w_1_blue = 2130838367;
			
			public const int qx_n900_watch_12window_lcd_3w_2 = 2130838368;
			
			public const int qx_n900_watch_12window_lcd_3w_2_blue = 2130838369;
			
			public const int qx_n900_watch_12window_lcd_3w_3 = 2130838370;
			
			public const int qx_n900_watch_12window_lcd_3w_3_blue = 2130838371;
			
			public const int qx_n900_watch_12window_lcd_3w_4 = 2130838372;
			
			public const int qx_n900_watch_12window_lcd_3w_4_blue = 2130838373;
			
			public const int qx_n900_watch_12window_lcd_3w_5 = 2130838374;
			
			public const int qx_n900_watch_12window_lcd_3w_5_blue = 2130838375;
			
			public const int qx_n900_watch_12window_lcd_3w_6 = 2130838376;
			
			public const int qx_n900_watch_12window_lcd_3w_6_blue = 2130838377;
			
			public const int qx_n900_watch_12window_lcd_3w_7 = 2130838378;
			
			public const int qx_n900_watch_12window_lcd_3w_7_blue = 2130838379;
			
			public const int qx_n900_watch_12window_lcd_3w_8 = 2130838380;
			
			public const int qx_n900_watch_12window_lcd_3w_8_blue = 2130838381;
			
			public const int qx_n900_watch_12window_lcd_3w_9 = 2130838382;
			
			public const int qx_n900_watch_12window_lcd_3w_9_blue = 2130838383;
			
			public const int qx_n900_watch_12window_lcd_4w_0 = 2130838384;
			
			public const int qx_n900_watch_12window_lcd_4w_0_blue = 2130838385;
			
			public const int qx_n900_watch_12window_lcd_4w_1 = 2130838386;
			
			public const int qx_n900_watch_12window_lcd_4w_1_blue = 2130838387;
			
			public const int qx_n900_watch_12window_lcd_4w_2 = 2130838388;
			
			public const int qx_n900_watch_12window_lcd_4w_2_blue = 2130838389;
			
			public const int qx_n900_watch_12window_lcd_4w_3 = 2130838390;
			
			public const int qx_n900_watch_12window_lcd_4w_3_blue = 2130838391;
			
			public const int qx_n900_watch_12window_lcd_4w_4 = 2130838392;
			
			public const int qx_n900_watch_12window_lcd_4w_4_blue = 2130838393;
			
			public const int qx_n900_watch_12window_lcd_4w_5 = 2130838394;
			
			public const int qx_n900_watch_12window_lcd_4w_5_blue = 2130838395;
			
			public const int qx_n900_watch_12window_lcd_4w_6 = 2130838396;
			
			public const int qx_n900_watch_12window_lcd_4w_6_blue = 2130838397;
			
			public const int qx_n900_watch_12window_lcd_4w_7 = 2130838398;
			
			public const int qx_n900_watch_12window_lcd_4w_7_blue = 2130838399;
			
			public const int qx_n900_watch_12window_lcd_4w_8 = 2130838400;
			
			public const int qx_n900_watch_12window_lcd_4w_8_blue = 2130838401;
			
			public const int qx_n900_watch_12window_lcd_4w_9 = 2130838402;
			
			public const int qx_n900_watch_12window_lcd_4w_9_blue = 2130838403;
			
			public const int qx_n900_watch_12window_lcd_dot = 2130838404;
			
			public const int qx_n900_watch_12window_lcd_dot_blue = 2130838405;
			
			public const int qx_n900_watch_12window_lcd_fr = 2130838406;
			
			public const int qx_n900_watch_12window_lcd_mo = 2130838407;
			
			public const int qx_n900_watch_12window_lcd_ok = 2130838408;
			
			public const int qx_n900_watch_12window_lcd_ok_blue = 2130838409;
			
			public const int qx_n900_watch_12window_lcd_sa = 2130838410;
			
			public const int qx_n900_watch_12window_lcd_su = 2130838411;
			
			public const int qx_n900_watch_12window_lcd_su_blue = 2130838412;
			
			public const int qx_n900_watch_12window_lcd_th = 2130838413;
			
			public const int qx_n900_watch_12window_lcd_tu = 2130838414;
			
			public const int qx_n900_watch_12window_lcd_we = 2130838415;
			
			public const int qx_n900_watch_12window_lt = 2130838416;
			
			public const int qx_n900_watch_12window_lt_blue = 2130838417;
			
			public const int qx_n900_watch_12window_rec = 2130838418;
			
			public const int qx_n900_watch_12window_rec_blue = 2130838419;
			
			public const int qx_n900_watch_4window_al = 2130838420;
			
			public const int qx_n900_watch_4window_al_blue = 2130838421;
			
			public const int qx_n900_watch_4window_base = 2130838422;
			
			public const int qx_n900_watch_4window_base_blue = 2130838423;
			
			public const int qx_n900_watch_4window_tr = 2130838424;
			
			public const int qx_n900_watch_4window_tr_blue = 2130838425;
			
			public const int qx_n900_watch_4window_wt = 2130838426;
			
			public const int qx_n900_watch_4window_wt_blue = 2130838427;
			
			public const int qx_n900_watch_9window_base = 2130838428;
			
			public const int qx_n900_watch_9window_base_blue = 2130838429;
			
			public const int qx_n900_watch_9window_ble = 2130838430;
			
			public const int qx_n900_watch_9window_ble_blue = 2130838431;
			
			public const int qx_n900_watch_9window_dst = 2130838432;
			
			public const int qx_n900_watch_9window_dst_blue = 2130838433;
			
			public const int qx_n900_watch_9window_lcd_0 = 2130838434;
			
			public const int qx_n900_watch_9window_lcd_0_blue = 2130838435;
			
			public const int qx_n900_watch_9window_lcd_1 = 2130838436;
			
			public const int qx_n900_watch_9window_lcd_1_blue = 2130838437;
			
			public const int qx_n900_watch_9window_lcd_2 = 2130838438;
			
			public const int qx_n900_watch_9window_lcd_2_blue = 2130838439;
			
			public const int qx_n900_watch_9window_lcd_3 = 2130838440;
			
			public const int qx_n900_watch_9window_lcd_3_blue = 2130838441;
			
			public const int qx_n900_watch_9window_lcd_4 = 2130838442;
			
			public const int qx_n900_watch_9window_lcd_4_blue = 2130838443;
			
			public const int qx_n900_watch_9window_lcd_5 = 2130838444;
			
			public const int qx_n900_watch_9window_lcd_5_blue = 2130838445;
			
			public const int qx_n900_watch_9window_lcd_6 = 2130838446;
			
			public const int qx_n900_watch_9window_lcd_6_blue = 2130838447;
			
			public const int qx_n900_watch_9window_lcd_7 = 2130838448;
			
			public const int qx_n900_watch_9window_lcd_7_blue = 2130838449;
			
			public const int qx_n900_watch_9window_lcd_8 = 2130838450;
			
			public const int qx_n900_watch_9window_lcd_8_blue = 2130838451;
			
			public const int qx_n900_watch_9window_lcd_9 = 2130838452;
			
			public const int qx_n900_watch_9window_lcd_9_blue = 2130838453;
			
			public const int qx_n900_watch_9window_lcd_apostrophe = 2130838454;
			
			public const int qx_n900_watch_9window_lcd_apostrophe_blue = 2130838455;
			
			public const int qx_n900_watch_9window_lcd_cnct = 2130838456;
			
			public const int qx_n900_watch_9window_lcd_cnct_blue = 2130838457;
			
			public const int qx_n900_watch_9window_lcd_colon = 2130838458;
			
			public const int qx_n900_watch_9window_lcd_colon_blue = 2130838459;
			
			public const int qx_n900_watch_9window_lcd_dot = 2130838460;
			
			public const int qx_n900_watch_9window_lcd_dot_blue = 2130838461;
			
			public const int qx_n900_watch_9window_lcd_lap = 2130838462;
			
			public const int qx_n900_watch_9window_lcd_lap_blue = 2130838463;
			
			public const int qx_n900_watch_9window_lcd_set = 2130838464;
			
			public const int qx_n900_watch_9window_lcd_set_blue = 2130838465;
			
			public const int qx_n900_watch_9window_p = 2130838466;
			
			public const int qx_n900_watch_9window_p_blue = 2130838467;
			
			public const int qx_n900_watch_9window_r = 2130838468;
			
			public const int qx_n900_watch_9window_r_blue = 2130838469;
			
			public const int qx_n900_watch_base = 2130838470;
			
			public const int qx_n900_watch_bg = 2130838471;
			
			public const int qx_n900_watch_guide_btns1 = 2130838472;
			
			public const int qx_n900_watch_guide_btns2 = 2130838473;
			
			public const int qx_n900_watch_guide_btns3 = 2130838474;
			
			public const int qx_n900_watch_guide_btns4 = 2130838475;
			
			public const int qx_n900_watch_guide_btnsr = 2130838476;
			
			public const int qx_n900_watch_hand_h = 2130838477;
			
			public const int qx_n900_watch_hand_h_blue = 2130838478;
			
			public const int qx_n900_watch_hand_h_white = 2130838479;
			
			public const int qx_n900_watch_hand_m = 2130838480;
			
			public const int qx_n900_watch_hand_m_blue = 2130838481;
			
			public const int qx_n900_watch_hand_m_white = 2130838482;
			
			public const int qx_n900_watch_hand_mode = 2130838483;
			
			public const int qx_n900_watch_hand_mode_blue = 2130838484;
			
			public const int qx_n900_watch_hand_mode_white = 2130838485;
			
			public const int qx_n900_watch_hand_s = 2130838486;
			
			public const int qx_n900_watch_hand_s_blue = 2130838487;
			
			public const int qx_n900_watch_hand_s_white = 2130838488;
			
			public const int qx_n900_watch_tokij = 2130838489;
			
			public const int qx_n900_watch_tokij_white = 2130838490;
			
			public const int qx_n900_zure_line = 2130838491;
			
			public const int qx_r500_calendar_attention = 2130838492;
			
			public const int qx_r500_calendar_attention_small = 2130838493;
			
			public const int qx_r500_dialogimage = 2130838494;
			
			public const int qx_r500_guide_base = 2130838495;
			
			public const int qx_r500_guide_face_alarm = 2130838496;
			
			public const int qx_r500_guide_face_connect = 2130838497;
			
			public const int qx_r500_guide_face_connect_cnct = 2130838498;
			
			public const int qx_r500_guide_face_connect_cnctok = 2130838499;
			
			public const int qx_r500_guide_face_scheduletimer_01 = 2130838500;
			
			public const int qx_r500_guide_face_scheduletimer_02 = 2130838501;
			
			public const int qx_r500_guide_face_sw = 2130838502;
			
			public const int qx_r500_guide_face_timemode_01 = 2130838503;
			
			public const int qx_r500_guide_face_timemode_02 = 2130838504;
			
			public const int qx_r500_guide_face_timemode_03 = 2130838505;
			
			public const int qx_r500_guide_face_timer = 2130838506;
			
			public const int qx_r500_guide_face_wt = 2130838507;
			
			public const int qx_r500_guide_select = 2130838508;
			
			public const int qx_r500_icon_noconnect = 2130838509;
			
			public const int qx_r500_scheduletimer_access = 2130838510;
			
			public const int qx_r500_scheduletimer_arrow = 2130838511;
			
			public const int qx_r500_switch_compat = 2130838512;
			
			public const int qx_r500_walkthrough_bg_01 = 2130838513;
			
			public const int qx_r500_walkthrough_bg_01_black = 2130838514;
			
			public const int qx_r500_walkthrough_bg_01_text = 2130838515;
			
			public const int qx_r500_walkthrough_bg_02 = 2130838516;
			
			public const int qx_r500_walkthrough_bg_02_black = 2130838517;
			
			public const int qx_r500_watch_base = 2130838518;
			
			public const int qx_r500_watch_base_left = 2130838519;
			
			public const int qx_r500_watch_base_left_00 = 2130838520;
			
			public const int qx_r500_watch_base_left_00_blue = 2130838521;
			
			public const int qx_r500_watch_base_left_00_white = 2130838522;
			
			public const int qx_r500_watch_base_left_01 = 2130838523;
			
			public const int qx_r500_watch_base_left_01_blue = 2130838524;
			
			public const int qx_r500_watch_base_left_01_white = 2130838525;
			
			public const int qx_r500_watch_base_left_02 = 2130838526;
			
			public const int qx_r500_watch_base_left_02_blue = 2130838527;
			
			public const int qx_r500_watch_base_left_02_white = 2130838528;
			
			public const int qx_r500_watch_base_left_03 = 2130838529;
			
			public const int qx_r500_watch_base_left_03_blue = 2130838530;
			
			public const int qx_r500_watch_base_left_03_white = 2130838531;
			
			public const int qx_r500_watch_base_left_04 = 2130838532;
			
			public const int qx_r500_watch_base_left_04_blue = 2130838533;
			
			public const int qx_r500_watch_base_left_04_white = 2130838534;
			
			public const int qx_r500_watch_base_left_05 = 2130838535;
			
			public const int qx_r500_watch_base_left_05_blue = 2130838536;
			
			public const int qx_r500_watch_base_left_05_white = 2130838537;
			
			public const int qx_r500_watch_base_left_06 = 2130838538;
			
			public const int qx_r500_watch_base_left_06_blue = 2130838539;
			
			public const int qx_r500_watch_base_left_06_white = 2130838540;
			
			public const int qx_r500_watch_base_left_07 = 2130838541;
			
			public const int qx_r500_watch_base_left_07_blue = 2130838542;
			
			public const int qx_r500_watch_base_left_07_white = 2130838543;
			
			public const int qx_r500_watch_base_left_08 = 2130838544;
			
			public const int qx_r500_watch_base_left_08_blue = 2130838545;
			
			public const int qx_r500_watch_base_left_08_white = 2130838546;
			
			public const int qx_r500_watch_base_left_09 = 2130838547;
			
			public const int qx_r500_watch_base_left_09_blue = 2130838548;
			
			public const int qx_r500_watch_base_left_09_white = 2130838549;
			
			public const int qx_r500_watch_base_left_airplane = 2130838550;
			
			public const int qx_r500_watch_base_left_airplane_blue = 2130838551;
			
			public const int qx_r500_watch_base_left_airplane_white = 2130838552;
			
			public const int qx_r500_watch_base_left_blue = 2130838553;
			
			public const int qx_r500_watch_base_left_bluetooth = 2130838554;
			
			public const int qx_r500_watch_base_left_bluetooth_blue = 2130838555;
			
			public const int qx_r500_watch_base_left_bluetooth_white = 2130838556;
			
			public const int qx_r500_watch_base_left_colon = 2130838557;
			
			public const int qx_r500_watch_base_left_colon_blue = 2130838558;
			
			public const int qx_r500_watch_base_left_colon_white = 2130838559;
			
			public const int qx_r500_watch_base_left_dot = 2130838560;
			
			public const int qx_r500_watch_base_left_dot_blue = 2130838561;
			
			public const int qx_r500_watch_base_left_dot_white = 2130838562;
			
			public const int qx_r500_watch_base_left_dst = 2130838563;
			
			public const int qx_r500_watch_base_left_dst_blue = 2130838564;
			
			public const int qx_r500_watch_base_left_dst_white = 2130838565;
			
			public const int qx_r500_watch_base_left_hnd = 2130838566;
			
			public const int qx_r500_watch_base_left_hnd_blue = 2130838567;
			
			public const int qx_r500_watch_base_left_hnd_white = 2130838568;
			
			public const int qx_r500_watch_base_left_lt = 2130838569;
			
			public const int qx_r500_watch_base_left_lt_blue = 2130838570;
			
			public const int qx_r500_watch_base_left_lt_white = 2130838571;
			
			public const int qx_r500_watch_base_left_p = 2130838572;
			
			public const int qx_r500_watch_base_left_p_blue = 2130838573;
			
			public const int qx_r500_watch_base_left_p_white = 2130838574;
			
			public const int qx_r500_watch_base_left_white = 2130838575;
			
			public const int qx_r500_watch_base_mode = 2130838576;
			
			public const int qx_r500_watch_base_mode_blue = 2130838577;
			
			public const int qx_r500_watch_base_mode_white = 2130838578;
			
			public const int qx_r500_watch_base_right = 2130838579;
			
			public const int qx_r500_watch_base_right_00 = 2130838580;
			
			public const int qx_r500_watch_base_right_00_blue = 2130838581;
			
			public const int qx_r500_watch_base_right_01 = 2130838582;
			
			public const int qx_r500_watch_base_right_01_blue = 2130838583;
			
			public const int qx_r500_watch_base_right_02 = 2130838584;
			
			public const int qx_r500_watch_base_right_02_blue = 2130838585;
			
			public const int qx_r500_watch_base_right_03 = 2130838586;
			
			public const int qx_r500_watch_base_right_03_blue = 2130838587;
			
			public const int qx_r500_watch_base_right_04 = 2130838588;
			
			public const int qx_r500_watch_base_right_04_blue = 2130838589;
			
			public const int qx_r500_watch_base_right_05 = 2130838590;
			
			public const int qx_r500_watch_base_right_05_blue = 2130838591;
			
			public const int qx_r500_watch_base_right_06 = 2130838592;
			
			public const int qx_r500_watch_base_right_06_blue = 2130838593;
			
			public const int qx_r500_watch_base_right_07 = 2130838594;
			
			public const int qx_r500_watch_base_right_07_blue = 2130838595;
			
			public const int qx_r500_watch_base_right_08 = 2130838596;
			
			public const int qx_r500_watch_base_right_08_blue = 2130838597;
			
			public const int qx_r500_watch_base_right_09 = 2130838598;
			
			public const int qx_r500_watch_base_right_09_blue = 2130838599;
			
			public const int qx_r500_watch_base_right_alm = 2130838600;
			
			public const int qx_r500_watch_base_right_alm_blue = 2130838601;
			
			public const int qx_r500_watch_base_right_alm_white = 2130838602;
			
			public const int qx_r500_watch_base_right_blue = 2130838603;
			
			public const int qx_r500_watch_base_right_fr = 2130838604;
			
			public const int qx_r500_watch_base_right_fr_blue = 2130838605;
			
			public const int qx_r500_watch_base_right_mo = 2130838606;
			
			public const int qx_r500_watch_base_right_mo_blue = 2130838607;
			
			public const int qx_r500_watch_base_right_sa = 2130838608;
			
			public const int qx_r500_watch_base_right_sa_blue = 2130838609;
			
			public const int qx_r500_watch_base_right_sig = 2130838610;
			
			public const int qx_r500_watch_base_right_sig_blue = 2130838611;
			
			public const int qx_r500_watch_base_right_sig_white = 2130838612;
			
			public const int qx_r500_watch_base_right_su = 2130838613;
			
			public const int qx_r500_watch_base_right_su_blue = 2130838614;
			
			public const int qx_r500_watch_base_right_th = 2130838615;
			
			public const int qx_r500_watch_base_right_th_blue = 2130838616;
			
			public const int qx_r500_watch_base_right_tu = 2130838617;
			
			public const int qx_r500_watch_base_right_tu_blue = 2130838618;
			
			public const int qx_r500_watch_base_right_we = 2130838619;
			
			public const int qx_r500_watch_base_right_we_blue = 2130838620;
			
			public const int qx_r500_watch_base_right_white = 2130838621;
			
			public const int qx_r500_watch_bg = 2130838622;
			
			public const int qx_r500_watch_guide_btns1 = 2130838623;
			
			public const int qx_r500_watch_guide_btns2 = 2130838624;
			
			public const int qx_r500_watch_guide_btns3 = 2130838625;
			
			public const int qx_r500_watch_guide_btns_ryuzu = 2130838626;
			
			public const int qx_r500_watch_hand_main_h_blue = 2130838627;
			
			public const int qx_r500_watch_hand_main_h_normal = 2130838628;
			
			public const int qx_r500_watch_hand_main_h_white = 2130838629;
			
			public const int qx_r500_watch_hand_main_m_blue = 2130838630;
			
			public const int qx_r500_watch_hand_main_m_normal = 2130838631;
			
			public const int qx_r500_watch_hand_main_m_white = 2130838632;
			
			public const int qx_r500_watch_hand_mode_normal = 2130838633;
			
			public const int qx_r500_watch_hand_mode_normal_blue = 2130838634;
			
			public const int qx_r500_watch_hand_mode_normal_white = 2130838635;
			
			public const int qx_r500_watch_mojiban = 2130838636;
			
			public const int qx_r500_watch_tokiji = 2130838637;
			
			public const int qx_r500_watch_tokiji_white = 2130838638;
			
			public const int qx_r500_watch_utility_scheduletimer = 2130838639;
			
			public const int qx_r500_zure_line = 2130838640;
			
			public const int qx_r510_dialogimage = 2130838641;
			
			public const int qx_r510_guide_base = 2130838642;
			
			public const int qx_r510_guide_face_alarm = 2130838643;
			
			public const int qx_r510_guide_face_connect = 2130838644;
			
			public const int qx_r510_guide_face_scheduletimer_01 = 2130838645;
			
			public const int qx_r510_guide_face_scheduletimer_02 = 2130838646;
			
			public const int qx_r510_guide_face_sw = 2130838647;
			
			public const int qx_r510_guide_face_timemode_01 = 2130838648;
			
			public const int qx_r510_guide_face_timemode_02 = 2130838649;
			
			public const int qx_r510_guide_face_timemode_03 = 2130838650;
			
			public const int qx_r510_guide_face_timer = 2130838651;
			
			public const int qx_r510_guide_face_wt = 2130838652;
			
			public const int qx_r510_walkthrough_bg_01 = 2130838653;
			
			public const int qx_r510_walkthrough_bg_02 = 2130838654;
			
			public const int qx_r510_watch_base = 2130838655;
			
			public const int qx_r510_watch_base_lcd = 2130838656;
			
			public const int qx_r510_watch_base_lcd_blue = 2130838657;
			
			public const int qx_r510_watch_base_mode = 2130838658;
			
			public const int qx_r510_watch_base_mode_wh = 2130838659;
			
			public const int qx_r510_watch_base_mojiban = 2130838660;
			
			public const int qx_r510_watch_base_tokiji = 2130838661;
			
			public const int qx_r510_watch_base_tokiji_wh = 2130838662;
			
			public const int qx_r510_watch_base_tokiji_wh2 = 2130838663;
			
			public const int qx_r510_watch_bg = 2130838664;
			
			public const int qx_r510_watch_cd_sec00_blue = 2130838665;
			
			public const int qx_r510_watch_hand_main_h_normal = 2130838666;
			
			public const int qx_r510_watch_hand_main_h_wh = 2130838667;
			
			public const int qx_r510_watch_hand_main_m_normal = 2130838668;
			
			public const int qx_r510_watch_hand_main_m_wh = 2130838669;
			
			public const int qx_r510_watch_hand_mode = 2130838670;
			
			public const int qx_r510_watch_hand_mode_wh = 2130838671;
			
			public const int qx_r510_watch_lcd_alm_sig = 2130838672;
			
			public const int qx_r510_watch_lcd_alm_sig_blue = 2130838673;
			
			public const int qx_r510_watch_lcd_bl = 2130838674;
			
			public const int qx_r510_watch_lcd_bl_blue = 2130838675;
			
			public const int qx_r510_watch_lcd_colon = 2130838676;
			
			public const int qx_r510_watch_lcd_colon_blue = 2130838677;
			
			public const int qx_r510_watch_lcd_dot = 2130838678;
			
			public const int qx_r510_watch_lcd_dot_blue = 2130838679;
			
			public const int qx_r510_watch_lcd_dst = 2130838680;
			
			public const int qx_r510_watch_lcd_dst_blue = 2130838681;
			
			public const int qx_r510_watch_lcd_fly = 2130838682;
			
			public const int qx_r510_watch_lcd_fly_blue = 2130838683;
			
			public const int qx_r510_watch_lcd_hnd = 2130838684;
			
			public const int qx_r510_watch_lcd_hnd_blue = 2130838685;
			
			public const int qx_r510_watch_lcd_lt = 2130838686;
			
			public const int qx_r510_watch_lcd_lt_blue = 2130838687;
			
			public const int qx_r510_watch_lcd_num00 = 2130838688;
			
			public const int qx_r510_watch_lcd_num00_blue = 2130838689;
			
			public const int qx_r510_watch_lcd_num01 = 2130838690;
			
			public const int qx_r510_watch_lcd_num01_blue = 2130838691;
			
			public const int qx_r510_watch_lcd_num02 = 2130838692;
			
			public const int qx_r510_watch_lcd_num02_blue = 2130838693;
			
			public const int qx_r510_watch_lcd_num03 = 2130838694;
			
			public const int qx_r510_watch_lcd_num03_blue = 2130838695;
			
			public const int qx_r510_watch_lcd_num04 = 2130838696;
			
			public const int qx_r510_watch_lcd_num04_blue = 2130838697;
			
			public const int qx_r510_watch_lcd_num05 = 2130838698;
			
			public const int qx_r510_watch_lcd_num05_blue = 2130838699;
			
			public const int qx_r510_watch_lcd_num06 = 2130838700;
			
			public const int qx_r510_watch_lcd_num06_blue = 2130838701;
			
			public const int qx_r510_watch_lcd_num07 = 2130838702;
			
			public const int qx_r510_watch_lcd_num07_blue = 2130838703;
			
			public const int qx_r510_watch_lcd_num08 = 2130838704;
			
			public const int qx_r510_watch_lcd_num08_blue = 2130838705;
			
			public const int qx_r510_watch_lcd_num09 = 2130838706;
			
			public const int qx_r510_watch_lcd_num09_blue = 2130838707;
			
			public const int qx_r510_watch_lcd_p = 2130838708;
			
			public const int qx_r510_watch_lcd_p_blue = 2130838709;
			
			public const int qx_r510_watch_lcd_sec00 = 2130838710;
			
			public const int qx_r510_watch_lcd_sec00_blue = 2130838711;
			
			public const int qx_r510_watch_lcd_sec01 = 2130838712;
			
			public const int qx_r510_watch_lcd_sec01_blue = 2130838713;
			
			public const int qx_r510_watch_lcd_sec02 = 2130838714;
			
			public const int qx_r510_watch_lcd_sec02_blue = 2130838715;
			
			public const int qx_r510_watch_lcd_sec03 = 2130838716;
			
			public const int qx_r510_watch_lcd_sec03_blue = 2130838717;
			
			public const int qx_r510_watch_lcd_sec04 = 2130838718;
			
			public const int qx_r510_watch_lcd_sec04_blue = 2130838719;
			
			public const int qx_r510_watch_lcd_sec05 = 2130838720;
			
			public const int qx_r510_watch_lcd_sec05_blue = 2130838721;
			
			public const int qx_r510_watch_lcd_sec06 = 2130838722;
			
			public const int qx_r510_watch_lcd_sec06_blue = 2130838723;
			
			public const int qx_r510_watch_lcd_sec07 = 2130838724;
			
			public const int qx_r510_watch_lcd_sec07_blue = 2130838725;
			
			public const int qx_r510_watch_lcd_sec08 = 2130838726;
			
			public const int qx_r510_watch_lcd_sec08_blue = 2130838727;
			
			public const int qx_r510_watch_lcd_sec09 = 2130838728;
			
			public const int qx_r510_watch_lcd_sec09_blue = 2130838729;
			
			public const int qx_r510_zure_line = 2130838730;
			
			public const int qx_r550_dialogimage = 2130838731;
			
			public const int qx_r550_guide_base = 2130838732;
			
			public const int qx_r550_guide_face_connect = 2130838733;
			
			public const int qx_r550_guide_face_sw = 2130838734;
			
			public const int qx_r550_guide_face_targettime = 2130838735;
			
			public const int qx_r550_guide_face_wt = 2130838736;
			
			public const int qx_r550_walkthrough_bg_01 = 2130838737;
			
			public const int qx_r550_watch_base = 2130838738;
			
			public const int qx_r550_watch_base_24 = 2130838739;
			
			public const int qx_r550_watch_base_24_wh = 2130838740;
			
			public const int qx_r550_watch_base_week = 2130838741;
			
			public const int qx_r550_watch_base_week_wh = 2130838742;
			
			public const int qx_r550_watch_base_wt = 2130838743;
			
			public const int qx_r550_watch_base_wt_blue = 2130838744;
			
			public const int qx_r550_watch_base_wt_wh = 2130838745;
			
			public const int qx_r550_watch_bg = 2130838746;
			
			public const int qx_r550_watch_bl_blue = 2130838747;
			
			public const int qx_r550_watch_bl_wh = 2130838748;
			
			public const int qx_r550_watch_datewheel_blue = 2130838749;
			
			public const int qx_r550_watch_datewheel_normal = 2130838750;
			
			public const int qx_r550_watch_datewheel_wh = 2130838751;
			
			public const int qx_r550_watch_hand_24 = 2130838752;
			
			public const int qx_r550_watch_hand_24_blue = 2130838753;
			
			public const int qx_r550_watch_hand_24_wh = 2130838754;
			
			public const int qx_r550_watch_hand_ap = 2130838755;
			
			public const int qx_r550_watch_hand_ap_blue = 2130838756;
			
			public const int qx_r550_watch_hand_ap_wh = 2130838757;
			
			public const int qx_r550_watch_hand_h = 2130838758;
			
			public const int qx_r550_watch_hand_h_blue = 2130838759;
			
			public const int qx_r550_watch_hand_h_wh = 2130838760;
			
			public const int qx_r550_watch_hand_m = 2130838761;
			
			public const int qx_r550_watch_hand_m_blue = 2130838762;
			
			public const int qx_r550_watch_hand_m_wh = 2130838763;
			
			public const int qx_r550_watch_hand_s = 2130838764;
			
			public const int qx_r550_watch_hand_s_blue = 2130838765;
			
			public const int qx_r550_watch_hand_s_wh = 2130838766;
			
			public const int qx_r550_watch_hand_week = 2130838767;
			
			public const int qx_r550_watch_hand_week_blue = 2130838768;
			
			public const int qx_r550_watch_hand_week_wh = 2130838769;
			
			public const int qx_r550_watch_hand_wt_h = 2130838770;
			
			public const int qx_r550_watch_hand_wt_h_blue = 2130838771;
			
			public const int qx_r550_watch_hand_wt_h_wh = 2130838772;
			
			public const int qx_r550_watch_hand_wt_m = 2130838773;
			
			public const int qx_r550_watch_hand_wt_m_blue = 2130838774;
			
			public const int qx_r550_watch_hand_wt_m_wh = 2130838775;
			
			public const int qx_r550_watch_mojiban = 2130838776;
			
			public const int qx_r550_watch_mojiban_black = 2130838777;
			
			public const int qx_r550_watch_r_blue = 2130838778;
			
			public const int qx_r550_watch_r_wh = 2130838779;
			
			public const int qx_r550_watch_tokiji = 2130838780;
			
			public const int qx_r550_watch_tokiji_wh1 = 2130838781;
			
			public const int qx_r550_watch_tokiji_wh2 = 2130838782;
			
			public const int qx_r550_zure_line = 2130838783;
			
			public const int qx_sh5_watch_is_sample = 2130838784;
			
			public const int splash_screen = 2130838785;
			
			public const int tooltip_frame_dark = 2130838786;
			
			public const int tooltip_frame_light = 2130838787;
			
			public const int WhiteThumb = 2130838788;
		}
	}
}
#pragma warning restore 1591
